/*
 * Defines the causes that can make reports stale. It also declares the reporting contract for
 * report types, stale state, the report cache, reporting users, field values, and the scheduling
 * and mode of reporting database processing.
 */
using System;
using CydeTec.Model.Reporting;
using CydeTec.Model.Reporting.ReportingActions;
using System.Collections.Generic;

namespace CydeTec.Model.Services.Reporting
{
    /// <summary>
    /// Values start at 1, so the default value 0 of this enum matches no named cause.
    /// </summary>
    public enum ReportStaleStateCause
    {
        IndexProcessed = 1,
        IndexDeleted = 2,
        IndexSecurityAltered = 3,
        ReportActionPerformed = 4,
        AoiDefinitionChanged = 5,
        MetadataValuesImported = 6,
        CalculatedFieldsChanged = 7,
        IndexImported = 8
    }

    public interface IReportingService
    {
        IEnumerable<ReportType> GetReportTypes();

        /// <summary>
        /// Takes one cause per call. Clearing the stale state and clearing the cache are separate
        /// methods.
        /// </summary>
        void SetAllReportsStale(ReportStaleStateCause reasonForStaleReport);

        void RecordReportRequest(int reportTypeId);

        void ClearReportStaleState();

        void ClearReportCache();

        ReportType GetReportType(int id);

        IEnumerable<string> GetReportingUsers();

        IEnumerable<FieldValue> GetActiveMetadataStringsByField(int fieldId);

        /// <summary>
        /// manually is optional and defaults to false.
        /// </summary>
        void ScheduleReportingDatabaseProcessing(bool manually = false);

        ReportingDatabaseState GetReportingDatabaseState();

        /// <summary>
        /// timeOfDay and prioritizationDelay are plain ints, and the signature gives no unit for
        /// either.
        /// </summary>
        void SetReportingDatabaseProcessingMode(ReportingDatabaseProcessingMode processingMode, int timeOfDay, int prioritizationDelay);

        void CacheValidContainerHierarchy();

        /// <summary>
        /// Returns a sequence of exceptions rather than nothing.
        /// </summary>
        IEnumerable<Exception> CacheReportData();

        bool IsReportPreloadingEnabled();

        void NotifyUsers();
    }
}
