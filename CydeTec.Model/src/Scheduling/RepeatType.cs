namespace CydeTec.Model.Scheduling
{
    /// <summary>
    /// Identifies how often a schedule repeats.
    /// </summary>
    public enum RepeatType
    {
        /// <summary>
        /// Zero is the uninitialised default. The other members take their position as their value.
        /// </summary>
        Unitialized,
        Once,
        Daily,
        Weekly,
        Monthly,
        Yearly,
        WorkingDays
    }
}
