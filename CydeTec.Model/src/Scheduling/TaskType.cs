namespace CydeTec.Model.Scheduling
{
    /// <summary>
    /// Identities each possible type of task that can be performed.
    /// </summary>
    public enum TaskType
    {
        /// <summary>
        /// The default value.
        /// </summary>
        Uninitialized,
        /// <summary>
        /// Analyses the provided managed locations.
        /// </summary>
        Analysis,
        /// <summary>
        /// Deletes data inside of a container.
        /// </summary>
        DeleteContainerData,
        /// <summary>
        /// Runs discovery.
        /// </summary>
        NetworkDiscovery = 4,
        /// <summary>
        /// Undertake an announcement action.
        /// </summary>
        ReportAction,
        /// <summary>
        /// Runs a skim.
        /// </summary>
        Skim,
        /// <summary>
        /// Runs an indexing operation.
        /// </summary>
        ProcessIndex,
        /// <summary>
        /// Runs a duplication report operation.
        /// </summary>
        DuplicateReport,
        /// <summary>
        /// Imports metadata into our system.
        /// </summary>
        MetadataImport,
        /// <summary>
        /// Applies the provided classification rule to the specified managed locations.
        /// </summary>
        Classify,
        /// <summary>
        /// Performs an action against the query results of a duplication report.
        /// </summary>
        DuplicationReportAction,
        /// <summary>
        /// Executes further post processing routines on the data populated for the report which is done as part of the index processing task.
        /// </summary>
        DuplicateAndSimilarMatchReport,
        /// <summary>
        /// Runs the daily maintenance task in JobServer.
        /// </summary>
        DatabaseCleanup,
        /// <summary>
        /// Updates the Management Reporting Database. Also does log archiving and backups whilst it has the system in a non-use state. Does some other stuff too.
        /// </summary>
        ProcessReportingDatabase,
        /// <summary>
        /// Exports an index.
        /// </summary>
        IndexExport,
        /// <summary>
        /// Imports an index.
        /// </summary>
        IndexImport,

        /// <summary>
        /// Runs the actionq data tables.
        /// </summary>
        ActionHistory,
        /// <summary>
        /// Indexing with a classification
        /// </summary>
        SkimClassification,

        /// <summary>
        /// A report that indexes non-AN data as metadata so that it can be mapped into Management Reporting and AN for the client.
        /// </summary>
        ManagementReportingDatabase,

        /// <summary>
        /// Takes the next value after ManagementReportingDatabase. Appending keeps the earlier
        /// values unchanged, because 3 is skipped only before NetworkDiscovery.
        /// </summary>
        VerifyIndex,

        /// <summary>
        /// Action tasks whose audit logs the action exporters write; appended so that the earlier
        /// values stay unchanged.
        /// </summary>
        ActionPreview,
        ActionTransformation,
        ActionClassification,
        /// <summary>
        /// Cleanses container data and keeps an audit log of it.
        /// </summary>
        CleanseContainerDataAudit,
        /// <summary>
        /// Container and reporting work, named when describing work items in exported logs.
        /// </summary>
        Container,
        Reporting
    }
}
