using System.Linq.Expressions;
using CydeTec.Core;
using CydeTec.Model.Scheduling;

namespace CydeTec.Model.Reporting
{
    /// <summary>
    /// The state of the reporting database
    /// </summary>
    public class ReportingDatabaseState
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportingDatabaseState"/> class.
        /// </summary>
        /// <param name="processingMode">
        /// The processing mode.
        /// </param>
        /// <param name="task">
        /// The task.
        /// </param>
        /// <param name="prioritizationDelay">
        /// The prioritization Delay.
        /// </param>
        /// <param name="scheduledHourOfDay">
        /// The scheduled Hour Of Day.
        /// </param>
        /// <param name="isStale">
        /// a flag indicating if the reporting database is up-to-date, and no action is needed.
        /// </param>
        /// <param name="staleReasons">
        /// An object that can have some details about why the database is stale or not.
        /// </param>
        public ReportingDatabaseState(
            ReportingDatabaseProcessingMode processingMode,
            TaskData task,
            int prioritizationDelay,
            int scheduledHourOfDay,
            bool isStale,
            string staleReasons = null)
        {
            // The processing mode must have a positive underlying value, so a zero-valued mode
            // throws.
            Guard.ArgumentNotGreaterThanZero((int)processingMode, "processingMode");
            // The task is required; delay, hour and reasons are stored without range checks.
            Guard.NotNull(() => task, task);
            ProcessingMode = processingMode;
            Task = task;
            PrioritizationDelay = prioritizationDelay;
            ScheduledHourOfDay = scheduledHourOfDay;
            IsStale = isStale;
            StaleReasons = staleReasons;
        }

        /// <summary>
        /// Gets or sets the Processing mode
        /// </summary>
        public ReportingDatabaseProcessingMode ProcessingMode { get; set; }

        /// <summary>
        /// Gets or sets the Task
        /// </summary>
        public TaskData Task { get; set; }

        /// <summary>
        /// Gets or sets the Prioritization delay
        /// </summary>
        public int PrioritizationDelay { get; set; }

        /// <summary>
        /// Gets or sets the Scheduled hour of day
        /// </summary>
        public int ScheduledHourOfDay { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is stale
        /// </summary>
        public bool IsStale { get; set; }

        /// <summary>
        /// Gets or sets the stale reasons.
        /// </summary>
        public string StaleReasons { get; set; }
    }
}
