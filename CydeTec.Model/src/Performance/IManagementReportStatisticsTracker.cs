using CydeTec.Model.Scheduling;
using System;
using System.Collections.Generic;

namespace CydeTec.Model.Performance
{
    /// <summary>
    /// Provides interface for tracking statistics during the analysis and actions to support the management reporting
    /// </summary>
    public interface IManagementReportStatisticsTracker
    {
        /// <summary>
        /// The same members appear on IProcessStatistics.
        /// </summary>
        string ReportType { get; set; }
        ManagementReportEvent MrdEvent { get; set; }
        IEnumerable<ManagementReportLocationStatistics> ManagementReportStatistics { get; }

        /// <summary>
        /// Registers the file stub for Management Reporting Statistics
        /// </summary>
        /// <param name="location"></param>
        /// <param name="readCurrentStatistics">
        /// use this flag when executing actions to include existing statistics for related queued operations e.g. all operations executaed on a container path 
        /// </param>
        void RegisterFileStub(Uri location, bool readCurrentStatistics = false, string actionSelection = null);

        /// <summary>
        /// Registers the file action to support the management reporting
        /// </summary>
        /// <param name="connectorName"></param>
        /// <param name="locationPath"></param>
        /// <param name="fileSize"></param>
        /// <param name="fileCount"></param>
        /// <param name="actionSelection"></param>
        /// <param name="selectedValue"></param>
        void RegisterFileAction(string connectorName, string locationPath, long fileSize, int fileCount = 1, string actionSelection = null, bool selectedValue=true);

        /// <summary>
        /// Registers the file action to support the management reporting
        /// </summary>
        /// <param name="locationPath"></param>
        /// <param name="fileSize"></param>
        /// <param name="fileCount"></param>
        /// <param name="actionSelection"></param>
        /// <param name="selectedValue"></param>
        void RegisterFileAction(string locationPath, long fileSize, int fileCount = 1, string actionSelection = null, bool selectedValue = true);
    }
}
