/*
 * Lists licensable product features as numbered members, grouped by a name prefix: Index, Report,
 * Act, Analyze, Classify, Rules and Admin. Values run from 1 to 46, with NotInitialized at zero.
 */
using System;
namespace CydeTec.Model.Licensing
{
    [Flags]
    public enum Feature
    {
        /// <summary>
        /// Zero marks a feature value that was never set.
        /// </summary>
        NotInitialized = 0,
        /// <summary>
        /// Index features take values 1 to 6.
        /// </summary>
        IndexFileAndFilePropertiesDiscovery = 1,
        IndexEmbeddedPropertiesCollection = 2,
        IndexRepositoryPropertyCollection = 3,
        IndexScheduledandRepeatedDiscovery =4,
        IndexExportIndex = 5,
        IndexImportIndex = 6,
        /// <summary>
        /// Report features take values 7 to 17.
        /// </summary>
        ReportReportFileMetadata = 7,
        ReportReportContainers = 8,
        ReportReportDuplicatesandMasters = 9,
        ReportReportMetadataFields = 10,
        ReportReportAcrossIndexes = 11,
        ReportExportImportFileListandMetadata = 12,
        ReportAggregatedReporting = 13,
        ReportBIToolDashboard = 14,
        ReportReportMetricsOverTime = 15,
        ReportReportNotification = 16,
        ReportWorkPackages = 17,
        /// <summary>
        /// Act features take values 18 to 26.
        /// </summary>
        ActMarkupReport = 18,
        ActDeleteFiles = 19,
        ActQuarantineFiles = 20,
        ActMigrateFiles = 21,
        ActMapandWriteRepositoryMetadata = 22,
        ActCreateShortcuts = 23,
        ActUpdateRepositoryMetadatainPlace = 24,
        ActReplaceCharacters = 25,
        ActScheduledandRepeatedActions = 26,
        /// <summary>
        /// Analyze features take values 27 to 34.
        /// </summary>
        AnalyzeFileDuplicateID = 27,
        AnalyzeContentDuplicateID = 28,
        AnalyzeFileTypeID = 29,
        AnalyzeThemesandSummaries = 30,
        AnalyzeContentTextPatternMatch = 31,
        AnalyzePathTextPatternMatch = 32,
        AnalyzeKeywordMatch = 33,
        AnalyzeProximityMatch = 34,
        /// <summary>
        /// Classify features take values 35 to 39.
        /// </summary>
        ClassifyHierarchicalClassification = 35,
        ClassifyCreateClassifications = 36,
        ClassifyImportClassifications = 37,
        ClassifyMigrationMapping = 38,
        ClassifyEditClassifications = 39,
        /// <summary>
        /// Rules features take values 40 to 45.
        /// </summary>
        RulesCreateExtractionRules = 40,
        RulesEditExtractionRules = 41,
        RulesImportExtractionRules = 42,
        RulesCreateFields = 43,
        RulesEditFields = 44,
        RulesImportFields = 45,
        /// <summary>
        /// The Admin group starts at 46.
        /// </summary>
        AdminCyberArkAIM = 46,
    }
}
