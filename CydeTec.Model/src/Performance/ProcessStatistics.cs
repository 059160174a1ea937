using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

using NLog;
using CydeTec.Core;
using CydeTec.Core.Logging;
using CydeTec.Core.Auditing;
using CydeTec.Core.Performance;
using CydeTec.Core.StringUtils;

using CydeTec.Model.Scheduling;

namespace CydeTec.Model.Performance
{
    /// <summary>
    /// Statistics which track various process metrics
    /// </summary>
    /// <remarks>
    /// Cannot be used again after it has been closed
    /// </remarks>
    public class ProcessStatistics : IProcessStatistics
    {
        #region Constants

        /// <summary>
        /// Header for Resource related entries in the 'full' report
        /// </summary>
        private const string ResourceReportTitle = "Resource Actions [Total Time (Average Time)]:";

        /// <summary>
        /// Header for 'Action' related entries in the 'full' report
        /// </summary>
        private const string ActionReportTitle = "Key database and processing actions [Total Time (Average Time)]: ";

        /// <summary>
        /// Template for Resource based summary report
        /// </summary>
        private const string ResourceSummaryTemplate = "{0}{1} files processed in {2}, {3} warnings or errors reported.";

        /// <summary>
        /// Template for Action based summary report
        /// </summary>
        private const string ActionSummaryTemplate = "{0}{1} operations processed in {2}, {3} warnings or errors reported.";

        /// <summary>
        /// Template for Resource line in 'full' report
        /// </summary>
        private const string ResourcedActionStatTemplate = "{0}: {1} ({2} per file);";

        /// <summary>
        /// Template for Action line in 'full' report
        /// </summary>
        private const string ActionStatTemplate = "{0}: {1} ({2} over {3} operation(s)).";

        /// <summary>
        /// Template for Action line in 'full' report, where number processed is also tracked
        /// </summary>
        private const string ActionStatPlusFilesTemplate = "{0}: {1} ({2} over {3} operation(s)). Approx. {4} per file;";

        /// <summary>
        /// Template for output on start of description
        /// </summary>
        private const string DescriptionTemplate = "{0} - ";

        /// <summary>
        /// Template for report where no data is included
        /// </summary>
        private const string NoDataSummaryTemplate = "{0}Nothing processed.";

        /// <summary>
        /// Max number of batches kept in the batch history, batches older than this will be rolled off the stack when needed
        /// </summary>
        private const int MaxCachedBatches = 5;

        #endregion

        #region Fields

        /// <summary>
        /// Class logger
        /// </summary>
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Statistics lock object
        /// </summary>
        private static readonly object StatisticsLock = new object();

        /// <summary>
        /// Statistics used in reporting
        /// </summary>
        private readonly IManagementReportStatisticsTracker _managementReportStatisticsTracker;

        /// <summary>
        /// Interval to update reported status
        /// </summary>
        private int _updateEventInterval;

        /// <summary>
        /// DateTime last update was broadcast
        /// </summary>
        private DateTime _lastUpdateTime;

        /// <summary>
        /// Batch for current Resources being analyzed
        /// </summary>
        private BatchStatistics _currentBatch;

        /// <summary>
        /// Size of next batch of Resources to be analyzed
        /// </summary>
        private readonly int _batchSize;

        /// <summary>
        /// Log all Resources?
        /// </summary>
        private readonly bool _logAllResources;

        /// <summary>
        /// Collection of total times for each Resource action
        /// </summary>
        private readonly IDictionary<string, TimeSpan> _totalResourceActionTimes = new Dictionary<string, TimeSpan>();

        /// <summary>
        /// Collection of individual Resource statistics
        /// </summary>
        private readonly IDictionary<int, ResourceStatistics> _activeResources = new Dictionary<int, ResourceStatistics>();

        /// <summary>
        /// Dictionary of running action statistics
        /// </summary>
        private readonly IDictionary<string, ActionStatistics> _actions = new Dictionary<string, ActionStatistics>();

        /// <summary>
        /// The log of errors which have occured
        /// </summary>
        private readonly IList<ErrorLogEntry> _errorLog = new List<ErrorLogEntry>();

        /// <summary>
        /// Stopwatch used to gauge time analysis has been running
        /// </summary>
        private readonly Stopwatch _stopwatch = new Stopwatch();

        /// <summary>
        /// History of batches
        /// </summary>
        private readonly IList<BatchStatistics> _batchHistory = new List<BatchStatistics>();

        /// <summary>
        /// Formatter for timing stats
        /// </summary>
        private static readonly IFormatProvider TimeSpanFormatter = new TimeSpanAccurateFormatter();

        /// <summary>
        /// Statistics update event handler
        /// </summary>
        private event StatisticsUpdateEventHandler UpdateHandler;

        /// <summary>
        /// The StartDate
        /// </summary>
        private DateTime _startDate;

        /// <summary>
        /// The EndDate
        /// </summary>
        private DateTime _endDate = DateTime.MinValue;

        #endregion

        #region Constructors

        /// <summary>
        /// The batch size is only used as the threshold for rolling the current batch into history,
        /// so a value of zero or less rolls the batch before every resource is added.
        /// </summary>
        public ProcessStatistics(IManagementReportStatisticsTracker managementStatisticsTracker, int batchSize, bool logAllResources)
        {
            _batchSize = batchSize;
            _logAllResources = logAllResources;
            _currentBatch = new BatchStatistics();
            _managementReportStatisticsTracker = managementStatisticsTracker;
        }

        /// <summary>
        /// Defaults to batches of 100 resources, with per-resource logging off.
        /// </summary>
        public ProcessStatistics(IManagementReportStatisticsTracker managementStatisticsTracker) : this(managementStatisticsTracker, 100, false)
        {
        }

        #endregion

        #region IProcessStatistics

        public DateTime StartDate
        {
            get { return _startDate;}
        }

        public DateTime EndDate
        {
            get { return _endDate; }
        }

        public TimeSpan TotalRunningTime
        {
            get { return _stopwatch.Elapsed; }
        }

        public string Description { get; set; }

        /// <summary>
        /// With useProgressProcessedCount set, the printed count comes from the progress counter.
        /// The choice between the resource template and the action template still rests on
        /// ProcessedCount.
        /// </summary>
        public string GetSummaryReport(bool useProgressProcessedCount = false)
        {
            var description = string.Empty;
            int summaryReportProcessedCount;
            if (useProgressProcessedCount == false)
            {
                summaryReportProcessedCount = ProcessedCount;
            }
            else
            {
                summaryReportProcessedCount = ProgressProcessedCount;                
            }
            if (!string.IsNullOrEmpty(this.Description))
            {
                description = DescriptionTemplate.FormatWith(this.Description);
            }

            // Resource based process
            if (ProcessedCount > 0)
            {
                // ProcessedCount wins over recorded actions, so a run with both shows the resource
                // template and never the action count.
                return string.Format(TimeSpanFormatter, ResourceSummaryTemplate, description, summaryReportProcessedCount, TotalRunningTime, ErrorCount);
            }

            // Quick action based process
            if (_actions.Count > 0)
            {
                // This reports the number of distinct action names, not how many times they ran.
                return string.Format(TimeSpanFormatter, ActionSummaryTemplate, description, this._actions.Count, TotalRunningTime, ErrorCount);
            }

            // No info to report
            return string.Format(NoDataSummaryTemplate, description);
        }

        /// <summary>
        /// Averages here divide by ProcessedCount even for actions, so an action run 10 times in
        /// total 20 s over 4 files shows 5 s per file.
        /// </summary>
        public string GetFullReport()
        {
            var endReport = new StringBuilder(GetSummaryReport());
            endReport.AppendLine();
            if (ProcessedCount > 0)
            {
                // Append process details
                endReport.AppendLine(ResourceReportTitle);

                endReport.AppendLine();
                // The totals cover only completed batches. Resources in the still-open batch are
                // counted in ProcessedCount but not yet added to these totals, so averages run low
                // until End completes the batch.
                lock (StatisticsLock)
                {
                    foreach (var totalAction in _totalResourceActionTimes)
                    {
                        // The division goes through float, so large tick counts lose precision.
                        // For example, 3 s (30,000,000 ticks) over 4 files gives 7,500,000 ticks,
                        // which is 0.75 s.
                        var averageTime = new TimeSpan((long)(totalAction.Value.Ticks / (float)ProcessedCount));
                        endReport.AppendFormat(TimeSpanFormatter, ResourcedActionStatTemplate, totalAction.Key, totalAction.Value, averageTime);
                        endReport.AppendLine();
                    }
                }
            }

            if (_actions.Count <= 0)
            { 
                return endReport.ToString();
            }

            // Append process details
            endReport.AppendLine();
            endReport.AppendLine(ActionReportTitle);
            // The action dictionary is read under the lock, so calls to AddActionStatistics wait
            // until this loop has finished enumerating the collection.
            lock (StatisticsLock)
            foreach (var action in _actions.Values)
            {
                if (ProcessedCount > 0)
                {
                    var averageTime = new TimeSpan((long)(action.TotalRunningTime.Ticks / (float) ProcessedCount));
                    endReport.AppendFormat(TimeSpanFormatter, ActionStatPlusFilesTemplate, action.Action, action.TotalRunningTime, action.GetAverageRunningTime(), action.Count, averageTime);
                }
                else
                {
                    endReport.AppendFormat(TimeSpanFormatter, ActionStatTemplate, action.Action, action.TotalRunningTime, action.GetAverageRunningTime(), action.Count);
                }
                
                endReport.AppendLine();
            }

            return endReport.ToString();
        }

        #endregion

        #region IReportProgress

        public event ProgressEventHandler ProgressEvent;

        #endregion

        #region IPerformanceStatistics

        public bool IsActive
        {
            get
            {
                return _stopwatch.IsRunning;
            }
        }

        #endregion

        #region ITimedPerformanceStatistics

        /// <summary>
        /// Start can only be called once per instance. Reset does not clear the start date, so a
        /// finished instance can never be started again.
        /// </summary>
        public void Start()
        {
            lock (StatisticsLock)
            {
                // StartDate is only MinValue before the first Start, which makes this check reject
                // a restart as well as a double start.
                if (StartDate != DateTime.MinValue || this._stopwatch.IsRunning)
                {
                    throw new InvalidOperationException("Statistics have already been started!");
                }

                _startDate = DateTime.UtcNow;
                _stopwatch.Start();
            }
        }

        /// <summary>
        /// The end date is set first, so any later recording calls fail in
        /// VerifyStatisticsAreRunning. The final notification then fires whatever the interval, and
        /// the open batch is folded into the totals.
        /// </summary>
        public void End()
        {
            lock (StatisticsLock)
            {
                VerifyStatisticsAreRunning();

                _endDate = DateTime.UtcNow;
                _stopwatch.Stop();
                SendNotifications(EventNotification.AlwaysSend);
                CompleteBatch();
            }
        }

        /// <summary>
        /// A repeated id keeps its first entry, and the later path and size are ignored. A negative
        /// size is logged and stored as 0.
        /// </summary>
        public void StartResourceStatistics(int resourceId, string path, long size)
        {
            lock (StatisticsLock)
            {
                VerifyStatisticsAreRunning();

                if (!_activeResources.ContainsKey(resourceId))
                {
                    if (size < 0)
                    {
                        Log.Warn("Resource Id {0} has reported a negative value for size : {1}", resourceId, size);
                    }
                    _activeResources.Add(resourceId, new ResourceStatistics(resourceId, path, Math.Max(0, size)));
                }
            }
        }

        /// <summary>
        /// Unknown or already-ended ids are ignored, so calling this twice counts the resource only
        /// once.
        /// </summary>
        public void EndResourceStatistics(int resourceId, TimeSpan elapsedTime)
        {
            lock (StatisticsLock)
            {
                VerifyStatisticsAreRunning();

                if (!_activeResources.ContainsKey(resourceId))
                {
                    return;
                }

                var statistic = _activeResources[resourceId];
                statistic.RunningTime = elapsedTime;

                // This throws if a caller already added an "End to end" action for this resource
                // through AddResourceActionStatistics.
                statistic.ResourceActionStatistics.Add("End to end", new ResourceActionStatistics
                                                                         {
                                                                             Action = "End to end",
                                                                             RunningTime = elapsedTime
                                                                         });
                if (_logAllResources)
                {
                    Log.InfoPerformance(statistic.ToString());
                }

                // The batch must be updated before the resource is removed, because the batch
                // reads the resource's action timings.
                UpdateBatch(statistic);
                _activeResources.Remove(resourceId);

                // Each ended resource counts as exactly one processed file, together with its
                // clamped size.
                UpdateProcessedCountAndSize(1, statistic.Size);
            }
        }

        /// <summary>
        /// Every entry also raises ErrorCount by one. Clearing the log later does not lower the
        /// count.
        /// </summary>
        public void AddErrorLogEntry(string errorString, int? rid = null)
        {
            lock (StatisticsLock)
            {
                VerifyStatisticsAreRunning();

                this._errorLog.Add(new ErrorLogEntry(errorString, rid));
                this.IncrementErrorCount();
            }
        }

        /// <summary>
        /// Without purge, the live list is returned unlocked, so callers see later additions and
        /// can hit concurrent-modification errors while enumerating.
        /// </summary>
        public IEnumerable<ErrorLogEntry> GetErrorLog(bool purge = false)
        {
            if (!purge)
            {
                // Reference exposed, but we are not modifying anything wihtin this list
                return this._errorLog;
            }

            lock (StatisticsLock)
            {
                // Send a copy out for users to do with what they please. Clear the original so it 'purged'
                var errorsToReturn = new List<ErrorLogEntry>(this._errorLog);
                this._errorLog.Clear();

                return errorsToReturn;
            }
        }

        public void ClearErrorLog()
        {
            lock (StatisticsLock)
            {
                this._errorLog.Clear();
            }
        }

        /// <summary>
        /// Only the processed counters and the error count are reset. Progress counters, timings,
        /// actions and the error log stay as they are.
        /// </summary>
        public void Reset()
        {
            lock (StatisticsLock)
            {
                this.ProcessedSize = 0;
                this.ProcessedCount = 0;
                this.ProcessedFolderCount = 0;
                this.ErrorCount = 0;
            }
        }

        #endregion

        #region IBroadcastsUpdates

        /// <summary>
        /// Callers hold StatisticsLock, so handlers run under the lock. An interval of 0 sends on
        /// every change that comes after at least some time has passed.
        /// </summary>
        private void SendNotifications(EventNotification eventRequirements)
        {
            if (this.UpdateHandler == null)
            {
                return;
            }

            if (eventRequirements == EventNotification.AlwaysSend ||
                (DateTime.Now - this._lastUpdateTime).TotalSeconds > this._updateEventInterval)
            {
                this.UpdateHandler();
                this._lastUpdateTime = DateTime.Now;
            }
        }

        /// <summary>
        /// A negative interval is rejected. The interval is shared by all handlers, and each
        /// registration replaces it and restarts the timer.
        /// </summary>
        public void RegisterUpdateEventHandler(StatisticsUpdateEventHandler eventHandler, int reportingInterval)
        {
            Guard.ArgumentNegative(reportingInterval, nameof(reportingInterval));
            _lastUpdateTime = DateTime.Now;
            _updateEventInterval = reportingInterval;
            UpdateHandler += eventHandler;
        }

        /// <summary>
        /// Clears event handlers
        /// </summary>
        public void ClearUpdateEventHandlers()
        {
            UpdateHandler = null;
        }

        public IEnumerable<ManagementReportLocationStatistics> ManagementReportStatistics
        {
            get => _managementReportStatisticsTracker.ManagementReportStatistics;
        }

        public void RegisterFileStub(Uri location, bool readCurrentStatistics = false)
        {
            _managementReportStatisticsTracker.RegisterFileStub(location, readCurrentStatistics, null);
        }

        /// <summary>
        /// This overload always passes true as the selected value to the tracker.
        /// </summary>
        public void RegisterFileAction(string connectorName, string locationPath, long fileSize, int fileCount = 1, string actionSelection = null)
        {
            lock (StatisticsLock)
            {
                _managementReportStatisticsTracker.RegisterFileAction(connectorName, locationPath, fileSize, fileCount, actionSelection, true);
            }
        }

        public void RegisterFileAction(string locationPath, long fileSize, int fileCount = 1, string actionSelection = null, bool selectedValue = true)
        {
            lock (StatisticsLock)
            {
                _managementReportStatisticsTracker.RegisterFileAction(locationPath, fileSize, fileCount, actionSelection, selectedValue);
            }
        }

        #endregion

        #region Other Public Methods

        /// <summary>
        /// The first call for a name creates its entry, and later calls add to its count and total
        /// time.
        /// </summary>
        public void AddActionStatistics(string action, TimeSpan elapsedTime)
        {
            lock (StatisticsLock)
            {
                VerifyStatisticsAreRunning();

                ActionStatistics actionStat;
                if (!_actions.ContainsKey(action))
                {
                    actionStat = new ActionStatistics
                                {
                                    Action = action
                                };
                    _actions.Add(action, actionStat);
                }
                else
                {
                    actionStat = _actions[action];
                }

                actionStat.AddRunningTime(elapsedTime);
            }
        }

        /// <summary>
        /// A duplicate action for the same resource is dropped, so only the first timing is kept.
        /// Unknown resource ids are ignored.
        /// </summary>
        public void AddResourceActionStatistics(int resourceId, string action, TimeSpan elapedTime)
        {
            lock (StatisticsLock)
            {
                VerifyStatisticsAreRunning();

                 if (!_activeResources.ContainsKey(resourceId))
                 {
                    return;
                 }

                 var statistic = _activeResources[resourceId];
                if (statistic.ResourceActionStatistics.ContainsKey(action))
                {
                    return; // Prevent duplicate events getting added to the collection
                }


                 statistic.ResourceActionStatistics.Add(action, new ResourceActionStatistics { Action = action, RunningTime = elapedTime });
            }
        }

        #endregion      
        #region IProgressReporter implementation

        public long ProcessedSize { get; private set; }
        public int ProcessedCount { get; private set; }
        public int ProcessedFolderCount { get; private set; }
        public long ProgressProcessedSize { get; private set; }
        public int ProgressProcessedCount { get; private set; }
        public int ErrorCount { get; private set; }

        /// <summary>
        /// Negative arguments are rejected. A call of (0, 0) returns before taking the lock and
        /// sends no notification.
        /// </summary>
        public void UpdateProcessedCountAndSize(int countToIncrement, long sizeToAdd)
        {
            Guard.GreaterThanOrEqualTo(() => countToIncrement, countToIncrement, 0L);
            Guard.GreaterThanOrEqualTo(() => sizeToAdd, sizeToAdd, 0L);

            if (countToIncrement == 0 && sizeToAdd == 0)
            {
                return;
            }

            lock (StatisticsLock)
            {
                this.ProcessedCount += countToIncrement;
                this.ProcessedSize += sizeToAdd;

                // Notify of changes if required
                SendNotifications(EventNotification.IfRequired);
            }
        }

        /// <summary>
        /// Each call counts exactly one item, whatever size is passed.
        /// </summary>
        public void UpdateProgressProcessedCountAndSize(long sizeToAdd)
        {
            Guard.GreaterThanOrEqualTo(() => sizeToAdd, sizeToAdd, 0L);

            lock (StatisticsLock)
            {
                this.ProgressProcessedCount += 1;
                this.ProgressProcessedSize += sizeToAdd;

                // Notify of changes if required
                SendNotifications(EventNotification.IfRequired);
            }
        }

        /// <summary>
        /// Unlike the other increments, this does not validate the value, so zero or a negative
        /// number goes through and can lower the count.
        /// </summary>
        public void IncrementProgressProcessedCount(int increment)
        {
            lock (StatisticsLock)
            {
                this.ProgressProcessedCount += increment;
                // Notify of changes if required
                SendNotifications(EventNotification.IfRequired);
            }
        }

        public void IncrementProcessedCount(int increment = 1)
        {
            Guard.GreaterThan(() => increment, increment, 0L);

            lock (StatisticsLock)
            {
                this.ProcessedCount += increment;

                // Notify of changes if required
                SendNotifications(EventNotification.IfRequired);
            }
        }

        public void IncrementProcessedFolderCount(int increment = 1)
        {
            Guard.GreaterThan(() => increment, increment, 0L);

            lock (StatisticsLock)
            {
                this.ProcessedFolderCount += increment;

                // Notify of changes if required
                SendNotifications(EventNotification.IfRequired);
            }
        }

        public void IncrementErrorCount(int increment = 1)
        {
            Guard.GreaterThan(() => increment, increment, 0L);

            lock (StatisticsLock)
            {
                this.ErrorCount += increment;

                // Notify of changes if required
                SendNotifications(EventNotification.IfRequired);
            }
        }

        public string ReportType
        {
            get => this._managementReportStatisticsTracker.ReportType;
            set => _managementReportStatisticsTracker.ReportType = value;
        }

        public ManagementReportEvent MrdEvent
        {
            get => this._managementReportStatisticsTracker.MrdEvent;
            set => _managementReportStatisticsTracker.MrdEvent = value;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Ensures that statistics have been started, and have not yet ended.  Throws an exception if this requirement is not met.
        /// </summary>
        private void VerifyStatisticsAreRunning()
        {
            // This requires Start to have been called and End not yet called.
            if (_startDate == DateTime.MinValue || !_stopwatch.IsRunning)
            {
                throw new InvalidOperationException("Statistics not started!");
            }

            if (_endDate != DateTime.MinValue)
            {
                throw new InvalidOperationException("Statistics have already been ended!");
            }
        }

        /// <summary>
        /// Update the statistical batch
        /// </summary>
        private void UpdateBatch(ResourceStatistics resourceStatistics)
        {
            // Complete current batch
            if (_currentBatch.Count >= _batchSize)
            {
                CompleteBatch();
            }

            foreach (var resourceAction in resourceStatistics.ResourceActionStatistics.Values)
            {
                _currentBatch.UpdateAction(resourceAction.Action, resourceAction.RunningTime);
            }

            _currentBatch.Count++;
        }

        /// <summary>
        /// Complete current batch and start a new one
        /// </summary>
        private void CompleteBatch()
        {
            // Only the newest 5 batches are kept, and the oldest is dropped first. The totals are
            // not affected, because they are accumulated separately.
            if (_batchHistory.Count >= MaxCachedBatches)
            {
                _batchHistory.RemoveAt(0);
            }

            _batchHistory.Add(_currentBatch);
            // This must run before _currentBatch is replaced, because it reads the batch being
            // closed.
            UpdateTotalActionTimes();
            _currentBatch = new BatchStatistics();
        }

        /// <summary>
        /// Updates total times for a Resource action
        /// </summary>
        private void UpdateTotalActionTimes()
        {
            foreach (var batchAction in _currentBatch.BatchActionStatistics)
            {
                var currentRuntimeTotal = TimeSpan.Zero;
                if (_totalResourceActionTimes.ContainsKey(batchAction.Key))
                {
                    currentRuntimeTotal = _totalResourceActionTimes[batchAction.Key];
                }
                // The indexer assignment adds a new key or replaces an existing one, so no
                // ContainsKey check is needed before writing.
                _totalResourceActionTimes[batchAction.Key] = currentRuntimeTotal.Add(batchAction.Value);
            }
        }
 
        #endregion

        #region Private Classes

        /// <summary>
        /// Statistics associated with a specific Resource, including sub actions run against the Resource
        /// </summary>
        private class ResourceStatistics : Statistics
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="ResourceStatistics"/> class.
            /// </summary>
            /// <param name="resourceId">The Resource Id</param>
            /// <param name="path">The path to the Resource</param>
            /// <param name="size">The size to the Resource</param>
            internal ResourceStatistics(int resourceId, string path, long size)
            {
                this.ResourceId = resourceId;
                this.Path = path;
                this.Size = size;
                this.ResourceActionStatistics = new Dictionary<string, ResourceActionStatistics>();
            }

            /// <summary>
            /// Resource Id for these statistics
            /// </summary>
            public int ResourceId { get; private set; }

            /// <summary>
            /// Path to Resource
            /// </summary>
            public string Path { get; private set; }

            /// <summary>
            /// Size of Resource
            /// </summary>
            public long Size { get; private set; }

            /// <summary>
            /// Statistics for each action against the Resource
            /// </summary>
            public IDictionary<string, ResourceActionStatistics> ResourceActionStatistics { get; private set; }

            public override string ToString()
            {
                var stringRep = new StringBuilder();
                stringRep.AppendFormat(TimeSpanFormatter, "Analyzed: {0} in {1}; ", Path, RunningTime);
                foreach (var actionStat in ResourceActionStatistics.Values)
                {
                    stringRep.AppendFormat(TimeSpanFormatter, "{0}: {1}; ", actionStat.Action, actionStat.RunningTime);
                }

                return stringRep.ToString();
            }
        }

        /// <summary>
        /// Enum used where methods update event notification requirements
        /// </summary>
        private enum EventNotification
        {
            /// <summary>
            /// IfRequired sends only after more than the registered interval, in seconds, has
            /// passed since the last send.
            /// </summary>
            IfRequired = 0,
            AlwaysSend = 1
        }

        #endregion
    }
}
