namespace CydeTec.Model.Licensing
{
    /// <summary>
    /// 0 means not set.
    /// </summary>
    public enum LicensedUsageType
    {
        NotInitialized=0,
        Volume,
        Unlimited,
        /// <summary>
        /// A capacity-limited licence: the same as Volume.
        /// </summary>
        Used = Volume
    }
}
