namespace CydeTec.Model.Scheduling
{
    /// <summary>
    /// Identifies each type of task process that can be performed a the lowest level of detail.
    /// </summary>
    public enum TaskProcessType
    {
        /// <summary>
        /// The default value.
        /// </summary>
        Uninitialized,
        /// <summary>
        /// Combined task to identify files with minimal metadata fields populated.
        /// </summary>
        Skim = 1,
        /// <summary>
        /// Combined task to populate all metadata fields for files.
        /// </summary>
        Analysis = 2,
        /// <summary>
        ///  Task to apply classifications to files.
        /// </summary>
        Classification = 4,
        /// <summary>
        /// Task to remove possibly invalid classifications and append missing classifications for any modified/indexed files.
        /// </summary>
        Reclassification = 5,
        /// <summary>
        /// Task to calculate the field values for the specified calculated fields.
        /// </summary>
        CalculateFields = 6,
        /// <summary>
        /// Task to recalculate the calculated fields marked for re-calculation
        /// </summary>
        RecalculateFields = 7,
        /// <summary>
        /// Task to recalculate statistics for the provided locations.
        /// </summary>
        CalculateStatistics = 8,
        /// <summary>
        /// Task to calculate conditional fields.
        /// </summary>
        ApplyConditionalField = 9,
        /// <summary>
        /// Task to verify the index has been created without any errors.
        /// </summary>
        VerifyIndex = 10,

        /// <summary>
        /// Reporting database and cache tasks. The members after the explicit 16 take 17 and 18.
        /// </summary>
        ProcessReportingDatabase = 16,
        ClearReportCache,
        CacheSavedViews,

        /// <summary>
        /// Copies data from the raw storage, applying export rules and outputting it to the transformation storage.
        /// </summary>
        ExtractData = 25,
        /// <summary>
        /// Applies transformation to the XML data in the transformation storage.
        /// </summary>
        TransformData,
        /// <summary>
        /// Calculates any measures defined for metadata that exists in the transformation storage.
        /// </summary>
        CalculateMeasures,
        /// <summary>
        /// Tasks to create a copy to the management reporting database of all the data associated with a particular task (action, index).
        /// </summary>
        Snapshot = 32,
        /// <summary>
        /// Action processing steps. The members after the explicit 33 take 34, 35 and 36 in order.
        /// </summary>
        ProcessAction = 33,
        ArchiveActionHistory,
        FinalizeAction,
        VerifyAction,
        /// <summary>
        /// Extract a top level summary of the entries in the provided network paths.
        /// </summary>
        LightNetworkSkim = 64,
        /// <summary>
        /// Extracts all the entries that exist in the provided network paths.
        /// </summary>
        FullNetworkSkim,
        /// <summary>
        /// Verifies if the deleted on template option is ticked as well, and then runs the two processes below. Runs exact match processing.
        /// </summary>
        GenerateExactMatchData = 128,
        /// <summary>
        /// Verifies if the deleted on template option is ticked as well, and then runs the two processes below. Runs exact and similar match processing.
        /// </summary>
        GenerateExactAndSimilarMatchData,
        /// <summary>
        /// Etches away old tasks and their related data from our DB. Also compacts and shrinks our DB to free up space.
        /// </summary>
        CleansingDatabase = 256,
        /// <summary>
        /// Runs a smaller scale etching on key tables in our DB. Which are the audit trails and task_session / process_session tables.
        /// </summary>
        CleansingContainerData,

        /// <summary>
        /// Values are grouped in power-of-two bands, but members within a band are sequential. For
        /// example ImportingIndex is 1025, so these values cannot be combined as flags.
        /// </summary>
        ImportingMetadataValues = 512,

        /// <summary>
        /// Index export and import. ImportingIndex takes 1025.
        /// </summary>
        ExportingIndexes = 1024,
        ImportingIndex
    }
}
