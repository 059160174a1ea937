namespace CydeTec.Model.Scheduling
{
    /// <summary>
    /// Identifies the category a task process type is to be reported in
    /// </summary>
    public enum ManagementReportEvent
    {
        /// <summary>
        /// The default value.
        /// </summary>
        Uninitialized,
        /// <summary>
        /// Candidate file extracted from files 
        /// </summary>
        SkimIndex,
        /// <summary>
        /// Full analysis completed on candidate file 
        /// </summary>
        AnalyzeIndex,
        /// <summary>
        /// Container source data has been deleted by AN process, but notifications have not been broadcast yet.
        /// </summary>
        DeleteContainerData,
        /// <summary>
        /// Details an action.
        /// </summary>
        DeleteAction,
        /// <summary>
        /// The remaining members identify the kind of action or import reported. Their numbers
        /// follow their position, so appending is the only change that keeps stored values.
        /// </summary>
        QuarantineAction,
        CopyAction,
        MoveAction,
        UpdateMetadataAction,
        MarkupAction,
        DeleteDuplicateAction,
        QuarantineDuplicateAction,
        MetadataImport,
        IndexImport
    }
}
