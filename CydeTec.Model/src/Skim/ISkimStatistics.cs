using CydeTec.ConnectorsFramework;
using CydeTec.Core;
using CydeTec.Core.Auditing;
using CydeTec.Core.Performance;
using System;
using System.Collections.Generic;

namespace CydeTec.Model.Skim
{
    /// <summary>
    ///     Capture skim statistics
    /// </summary>
    public interface ISkimStatistics : ITimedPerformanceStatistics, IReportProgress, IResourceStatistics
    {
        /// <summary>
        /// Gets or sets the target.
        /// </summary>
        /// <value>
        /// The target.
        /// </value>
        string Target { get; set; }
        /// <summary>
        ///     Gets the total resource count
        /// </summary>
        int ResourceCount { get; }

        /// <summary>
        /// Gets or sets the count of processed files that exist directly below the starting directory
        /// </summary>
        int ParentContainerCount { get; set; }

        /// <summary>
        /// Gets the total batch execution time.
        /// </summary>
        /// <value>
        /// The total batch time.
        /// </value>
        TimeSpan TotalBatchTime { get; }

        /// <summary>
        /// Gets the total database flush execution time.
        /// </summary>
        /// <value>
        /// The total batch db flush time.
        /// </value>
        TimeSpan TotalDbFlushTime { get; }

        /// <summary>
        /// Gets or sets the error count.
        /// </summary>
        /// <value>
        /// The error count.
        /// </value>
        int ErrorCount { get; set; }

        /// <summary>
        /// Gets or sets the max directory depth. Represents the biggest number of sub folders to a path encountered during the retrieval cycle.
        /// </summary>
        /// <value>
        /// The max directory depth.
        /// </value>
        int MaxDirectoryDepth { get; set; }

        /// <summary>
        /// Gets or sets the count of processed resources. This field is used to check if
        /// we are retrieving from the localhost, and to enable ultra fast mode. It needs to remain,
        /// even if skim statistics are not used.
        /// </summary>
        short StartAndEndBatchCount { get; set; }

        /// <summary>
        /// Gets a total count of batches.
        /// </summary>
        /// <value>
        /// A total count of batches.
        /// </value>
        long TotalBatchCount { get; }

        /// <summary>
        /// Logs opening of a batch processing cycle within the data access layer.
        /// </summary>
        /// <param name="startDateTime">Date and time of the batch start.</param>
        void OpenBatchStatistics(DateTime startDateTime);

        /// <summary>
        /// Logs db flush time to the opened batch statistics object.
        /// </summary>
        /// <param name="dbFlushTime">Db flush time.</param>
        void AccumulateBatchFlushTime(TimeSpan dbFlushTime);

        /// <summary>
        /// Logs closing of a batch processing cycle within the data access layer.
        /// </summary>
        /// <param name="completionDate">Date and time of batch completion.</param>
        void CloseBatchStatistics(DateTime completionDate);

        /// <summary>
        /// Logs the totals statistics for a batch.
        /// </summary>
        /// <param name="startDateTime">Date and time of batch start.</param>
        /// <param name="completionDateTime">Date and time of batch completion.</param>
        /// <param name="dbFlushTime">Db flush time for the batch.</param>
        void AddBatchStatistics(DateTime startDateTime, DateTime completionDateTime, TimeSpan dbFlushTime);

        /// <summary>
        /// Gets the average batch execution time total.
        /// </summary>
        /// <returns></returns>
        TimeSpan GetAverageBatchExecutionTimeTotal();

        /// <summary>
        /// Gets the initial average batch execution time total.
        /// </summary>
        /// <returns></returns>
        TimeSpan GetAverageBatchExecutionTimeInitial();

        /// <summary>
        /// Gets the final average batch execution time total.
        /// </summary>
        /// <returns></returns>
        TimeSpan GetAverageBatchExecutionTimeFinal();

        /// <summary>
        /// Gets the average database flush execution time total.
        /// </summary>
        /// <returns></returns>
        TimeSpan GetAverageDbFlushExecutionTimeTotal();

        /// <summary>
        /// Gets the initial average database flush execution time.
        /// </summary>
        /// <returns></returns>
        TimeSpan GetAverageDbFlushExecutionTimeInitial();

        /// <summary>
        /// Gets the final average batch execution time.
        /// </summary>
        /// <returns></returns>
        TimeSpan GetAverageDbFlushExecutionTimeFinal();

        /// <summary>
        /// Clears current statistics
        /// </summary>
        void Reset();

        /// <summary>
        /// Forces progress event to fire. Resets event to fire at next NotifyAt intervals. Could be useful if
        /// these are very high.
        /// </summary>
        void ForceProgressEvent();

        /// <summary>
        /// Get a copy of the error log containing all operation errors
        /// </summary>
        /// <returns>Copy of the error log containing all operation errors</returns>
        IEnumerable<ErrorLogEntry> GetErrorLog();

        /// <summary>
        /// Clear the error log contained in the statistics object
        /// </summary>
        void ClearErrorLog();

        /// <summary>
        /// Add a new error log entry to the current operation statistics
        /// </summary>
        /// <param name="errorString">Error message</param>
        void AddErrorLogEntry(string errorString, int? rid = null);
    }

    /// <summary>
    /// The skim variants. Invalid is the first member and therefore the default value 0, so an
    /// unset SkimType reads as Invalid.
    /// </summary>
    public enum SkimType
    {
        /// <summary>
        /// Default value 0, so an uninitialised field ends up here.
        /// </summary>
        Invalid,
        Regular,
        /// <summary>
        /// The two UltraLight variants differ in whether folders are walked or only the network
        /// level.
        /// </summary>
        UltraLightOnlyNetwork,
        UltraLightWithFolders
    }
}
