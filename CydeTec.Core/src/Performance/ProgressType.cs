namespace CydeTec.Core.Performance
{
    /// <summary>
    /// What a progress figure is measured on.
    /// </summary>
    public enum ProgressType
    {
        FilesAnalyzed,
        TotalData,
        /// <summary>
        /// The newer name of FilesAnalyzed: TaskData asks for ProcessedItems, and TaskHistory
        /// answers only FilesAnalyzed and TotalData, so both names share one value.
        /// </summary>
        ProcessedItems = FilesAnalyzed
    }
}
