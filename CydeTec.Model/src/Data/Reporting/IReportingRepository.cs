using System.Collections.Generic;
using CydeTec.Model.Reporting;
using CydeTec.Model.Reporting.ReportingActions;
using CydeTec.Model.Services.Reporting;

namespace CydeTec.Model.Data.Reporting
{
    /// <summary>
    /// Stale state covers all reports together: it is set with one cause and cleared for all.
    /// IsReportStale also returns the causes as a comma separated string.
    /// </summary>
    public interface IReportingRepository
    {
        /// <summary>
        /// Returns a list of the supported report types
        /// </summary>
        IEnumerable<ReportType> GetReportTypes();
        
        /// <summary>
        /// Returns a report type with the given id
        /// </summary>
        /// <param name="id"></param>
        ReportType GetReportType(int id);

        /// <summary>
        /// Returns a list of report saved view ids which will be loaded by the cache service.
        /// </summary>
        /// <returns>List of saved view ids.</returns>
        IEnumerable<int> GetSavedViewIdsForCaching();
        
        /// <summary>
        /// Returns a list of the valid metadata field values for the given custom property field fileId
        /// </summary>
        /// <param name="fieldId">Custom Property Field database ID</param>
        IEnumerable<FieldValue> GetActiveMetadataStringsByField(int fieldId);

        /// <summary>
        /// Checks if the archive has changed since reports were last generated
        /// </summary>
        /// <param name="staleReportCauses">A comma separated string of the causes that have made the reports stale.</param>
        /// <returns>True if the reports are stale, otherwise false.</returns>
        bool IsReportStale(out string staleReportCauses);

        /// <summary>
        /// Clears the 'stale' state of all reports in the archive.
        /// </summary>
        void ClearReportStaleState();

        /// <summary>
        /// Sets all reports in the archive to a 'stale' state.
        /// </summary>
        void SetAllReportsStale(ReportStaleStateCause reasonForStaleReport);

        /// <summary>
        /// Increments the Report Requested timestamp based on the given report type
        /// </summary>
        /// <param name="reportTypeId"></param>
        void RecordReportRequest(int reportTypeId);

        /// <summary>
        /// Clears out all cached report data
        /// </summary>
        void ClearReportCache();

        /// <summary>
        /// Caches off the valid container hierarchy for enforcement
        /// within the get saved report view operation.
        /// </summary>
        void CacheValidContainerHierarchy();
    }
}
