namespace CydeTec.Core.Performance
{
    /// <summary>
    /// Whether a progress value is a percentage or a plain count.
    /// </summary>
    public enum ProgressUnit
    {
        Percentage,
        Value
    }
}
