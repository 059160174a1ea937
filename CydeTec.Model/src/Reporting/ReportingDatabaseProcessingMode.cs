namespace CydeTec.Model.Reporting
{
    /// <summary>
    /// Defines the options for our ManagementReportingDbProcessing.
    /// </summary>
    public enum ReportingDatabaseProcessingMode
    {
        /// <summary>
        /// Default value
        /// </summary>
        NotInitialized,

        /// <summary>
        /// Update Automatically
        /// </summary>
        Automatically,

        /// <summary>
        /// Update Manually
        /// </summary>
        Manually,

        /// <summary>
        /// Update daily at a set time
        /// </summary>
        ScheduledDaily
    }
}
