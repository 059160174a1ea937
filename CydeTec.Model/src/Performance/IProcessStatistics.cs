using CydeTec.Core;
using CydeTec.Core.Auditing;
using CydeTec.Core.Performance;
using CydeTec.Model.Scheduling;
using System;
using System.Collections.Generic;

namespace CydeTec.Model.Performance
{
    /// <summary>
    /// Raised with no arguments; handlers read the current values from the statistics object.
    /// </summary>
    public delegate void StatisticsUpdateEventHandler();

    /// <summary>
    /// Interface for statistic measurements with ability to report to
    /// data store
    /// </summary>
    public interface IProcessStatistics : ITimedPerformanceStatistics, IReportProgress
    {
        bool IsActive { get; }
        long ProcessedSize { get; }
        int ProcessedCount { get; }
        int ProcessedFolderCount { get; }
        /// <summary>
        /// The Progress counters are tracked apart from the final processed counters.
        /// </summary>
        long ProgressProcessedSize { get; }
        int ProgressProcessedCount { get; }
        int ErrorCount { get; }

        /// <summary>
        /// Start the measurement
        /// </summary>
        void Start();

        /// <summary>
        /// End the measurement 
        /// </summary>
        void End();

        /// <summary>
        /// Start measuring statistices of a specific resource - file or container
        /// </summary>
        /// <param name="resourceId">The resource</param>
        /// <param name="path"></param>
        /// <param name="size"> </param>
        void StartResourceStatistics(int resourceId, string path, long size);

        /// <summary>
        /// End Resource measurement, count the resource and succesfull action
        /// </summary>
        /// <param name="resourceId">ID of the resource</param>
        /// <param name="elapsedTime">Result</param>
        void EndResourceStatistics(int resourceId, TimeSpan elapsedTime);

        /// <summary>
        /// Adds elements execution time corresponding given action
        /// </summary>
        /// <param name="resourceId"></param>
        /// <param name="action">Action to associate exection's data to</param>
        /// <param name="elapsedTime">Series of measurements</param>
        void AddResourceActionStatistics(int resourceId, string action, TimeSpan elapsedTime);

        /// <summary>
        /// Gets the Error Log
        /// </summary>
        /// <param name="purge">Should purge results after performing get? Default <c>false</c></param>
        /// <returns></returns>
        IEnumerable<ErrorLogEntry> GetErrorLog(bool purge = false);

        void ClearErrorLog();

        /// <summary>
        /// Resets all statistics to zero.
        /// </summary>
        void Reset();

        /// <summary>
        /// Adds entry to error log
        /// </summary>
        /// <param name="errorString">Error message</param>
        /// <param name="rid">Resource identifier</param>
        void AddErrorLogEntry(string errorString, int? rid = null);

        /// <summary>
        /// Adds elements execution time corresponding given action
        /// </summary>
        /// <param name="action">Action to associate exection's data to</param>
        /// <param name="elapsedTime">Series of measurements</param>
        void AddActionStatistics(string action, TimeSpan elapsedTime);

        /// <summary>
        /// Registers a handler to call when statistics are updated, to provide progressive updating of statistics.
        ///  
        /// </summary>
        /// <param name="eventHandler">Handler to call after each operation is recorded</param>
        /// <param name="reportingInterval">Maximum time between reporting is raised - </param>
        void RegisterUpdateEventHandler(StatisticsUpdateEventHandler eventHandler, int reportingInterval);

        /// <summary>
        /// Clears all update event handlers
        /// </summary>
        void ClearUpdateEventHandlers();

        /// <summary>
        /// Adds only to the size; the name says the count changes too, so check the implementation
        /// before relying on it.
        /// </summary>
        void UpdateProgressProcessedCountAndSize(long sizeToAdd);

        void IncrementProgressProcessedCount(int increment);

        /// <summary>
        /// Updates the final count and size together, so the two cannot drift apart.
        /// </summary>
        void UpdateProcessedCountAndSize(int countToIncrement, long sizeToAdd);

        void IncrementProcessedCount(int increment = 1);

        void IncrementProcessedFolderCount(int increment = 1);

        void IncrementErrorCount(int increment = 1);

        /// <summary>
        /// This member has the same signature as the tracker's. The RegisterFileStub and
        /// RegisterFileAction overloads below differ from the tracker's by the missing
        /// actionSelection and selectedValue parameters.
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
        void RegisterFileStub(Uri location, bool readCurrentStatistics = false);

        /// <summary>
        /// Registers the file action to support the management reporting
        /// </summary>
        /// <param name="connectorName"></param>
        /// <param name="locationPath"></param>
        /// <param name="fileSize"></param>
        /// <param name="fileCount"></param>
        /// <param name="actionSelection"></param>
        void RegisterFileAction(string connectorName, string locationPath, long fileSize, int fileCount = 1, string actionSelection = null);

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
