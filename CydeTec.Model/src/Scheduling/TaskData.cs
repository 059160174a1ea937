/*
 * Holds one scheduled task's state and answers questions about it from its status, schedule fields
 * and history records. Equality and hashing use ID alone. Most history queries go through
 * GetCurrentHistory, which picks the single non-archived TaskHistory, so they return null, zero or
 * a fresh statistic when History is null or empty. Reschedule copies a WorkItemSchedule onto the
 * task, and CalculateNextRunTime derives the next due time from NextRunDate, RepeatType and
 * RepeatTimes, using DateTime.MaxValue to mean no further run.
 */
using CydeTec.Core.Performance;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CydeTec.Model.Scheduling
{
    public class TaskData
    {
        public long ID { get; set; }
        public TaskType Type { get; set; }
        public DateTime? NextRunDate { get; set; }
        public DateTime LastUpdateDate { get; set; }
        public DateTime? LastScheduleRunDate { get; set; }
        public int RepeatTimes { get; set; }
        public RepeatType RepeatType { get; set; }
        public bool HighPriority { get; set; }
        public TaskStatus Status { get; set; }
        public int SubTaskStatus { get; set; }
        public string ExecuteString { get; set; }
        public string ExecuteParams { get; set; }
        public string Description { get; set; }
        public string CreatedBy { get; set; }
        public string EditedBy { get; set; }
        public int Order { get; set; }
        public IEnumerable<TaskHistory> History { get; set; }
        /// <summary>
        /// Copies status, next run date, repeat settings and queue priority from the schedule and
        /// records who scheduled it; Description is left as it was.
        /// </summary>
        public void Reschedule(WorkItemSchedule schedule, string scheduledBy)
        {
            Status = schedule.Status;
            NextRunDate = schedule.NextRunDate;
            RepeatType = schedule.RepeatType;
            RepeatTimes = schedule.RepeatTimes;
            HighPriority = schedule.AddToFrontOfQueue;
            EditedBy = scheduledBy;
        }
        /// <summary>
        /// Same as the two-argument overload, but also replaces Description.
        /// </summary>
        public void Reschedule(WorkItemSchedule schedule, string scheduledBy, string description)
        {
            Status = schedule.Status;
            NextRunDate = schedule.NextRunDate;
            RepeatType = schedule.RepeatType;
            RepeatTimes = schedule.RepeatTimes;
            HighPriority = schedule.AddToFrontOfQueue;
            EditedBy = scheduledBy;
            Description = description;
        }
        /// <summary>
        /// Tasks are equal when their IDs match, whatever their other fields hold; a null or
        /// non-TaskData object is never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is TaskData && Equals(obj as TaskData);
        }
        public bool Equals(TaskData other)
        {
            return ID == other.ID;
        }
        /// <summary>
        /// Hash comes from ID only, which keeps it consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }
        /// <summary>
        /// Compares enum values, so every status whose value is below Completed counts as active.
        /// </summary>
        public bool IsActive => Status < TaskStatus.Completed;
        public bool IsQueued => Status == TaskStatus.Queued;
        public bool IsIncomplete
        {
            get
            {
                // True when the task has never had a scheduled run, or when its status is
                // Cancelled or any value above it.
                return !LastScheduleRunDate.HasValue || !(Status < TaskStatus.Cancelled);
            }
        }
        /// <summary>
        /// RetryDelayed and every status value above it count as errors.
        /// </summary>
        public bool IsError => Status >= TaskStatus.RetryDelayed;
        public bool IsExecuted()
        {
            // && binds tighter than ||, so this is true for a real last run date, or for any
            // status below Completed or above CompletedWithErrors; it is false only when there is
            // no real run date and the status lies between those two values.
            return LastScheduleRunDate.HasValue && LastScheduleRunDate.Value > DateTime.MinValue || Status < TaskStatus.Completed || Status > TaskStatus.CompletedWithErrors;
        }
        public bool IsProcessComplete(TaskProcessType processType)
        {
            // Searches every history record, not just the current one, and stops at the first that
            // reports this process type complete.
            if (History != null && History.Any())
            {
                foreach (TaskHistory taskHistory in History)
                {
                    if (taskHistory.IsProcessComplete(processType)) return true;
                }
            }
            return false;
        }
        public TaskProcessHistory GetRunningProcess()
        {
            TaskHistory history = GetCurrentHistory();
            if (history == null) return null;
            return history.GetRunningProcess();
        }
        /// <summary>
        /// Picks the current history's process with the latest DateStarted; null if there is no
        /// current history or it has no processes.
        /// </summary>
        public TaskProcessHistory GetProcess()
        {
            TaskHistory history = GetCurrentHistory();
            if (history == null || history.ProcessHistory == null || !history.ProcessHistory.Any()) return null;
            return history.ProcessHistory.OrderByDescending(ph => ph.DateStarted).First();
        }
        public TaskProcessHistory GetProcess(TaskProcessType processType)
        {
            TaskHistory history = GetCurrentHistory();
            if (history == null) return null;
            return history.GetProcess(processType);
        }
        public TimeSpan GetRunningTime()
        {
            // Only a status below Completed yields a running time. The current history's own
            // timing wins; otherwise the elapsed UTC time since LastScheduleRunDate is used,
            // skipping the MinValue and MaxValue sentinels. For example, a run started 90 minutes
            // ago with no history gives 1:30:00.
            if (Status < TaskStatus.Completed)
            {
                TaskHistory taskHistory = GetCurrentHistory();
                if (taskHistory != null)
                {
                    return taskHistory.GetRunningTime();
                }
                if (LastScheduleRunDate != null && (LastScheduleRunDate.Value != DateTime.MinValue && LastScheduleRunDate.Value != DateTime.MaxValue))
                {
                    return DateTime.UtcNow.Subtract(LastScheduleRunDate.Value);
                }
            }
            return TimeSpan.Zero;
        }
        public TimeSpan GetEstimatedDuration(TaskProcessType processType)
        {
            var estimate = TimeSpan.Zero;
            if (!HasHistory()) return estimate;
            var currentHistory = GetCurrentHistory();
            if (currentHistory == null) return estimate;
            // While the current history is in progress its own estimate is used; after a run, its
            // actual duration for the process type is returned instead.
            if (currentHistory.Status == ProcessStatus.InProgress)
            {
                estimate = currentHistory.GetEstimatedDuration(processType);
                if (estimate == TimeSpan.Zero)
                {
                    // The fallback averages over every history with a completed run of this
                    // process type, including the current one if it has one. For example, runs of
                    // 10, 20 and 30 minutes give 20 minutes.
                    var historyWithType =
                        History.Where(h =>
                                      h.ProcessHistory != null &&
                                      h.ProcessHistory.Any(
                                          ph => ph.ProcessType == processType && ph.ProcessStatus == ProcessStatus.Completed))
                               .ToList();
                    if (historyWithType.Any())
                    {
                        var processDuration = TimeSpan.Zero;
                        foreach (TaskHistory taskHistory in historyWithType)
                        {
                            processDuration += taskHistory.GetDuration(processType);
                        }
                        // Integer division of ticks drops any remainder.
                        estimate = new TimeSpan(processDuration.Ticks / historyWithType.Count());
                    }
                }
            }
            else
            {
                estimate = currentHistory.GetDuration(processType);
            }
            return estimate;
        }
        public ProgressStatistic GetProgress(ProgressType type = ProgressType.ProcessedItems)
        {
            TaskHistory history = GetCurrentHistory();
            // Returns a new empty statistic rather than null, so callers can use the result
            // directly.
            if (history == null) return ProgressStatistic.NewStatistic();
            return history.GetProgress(type);
        }
        public TaskHistory GetCurrentHistory()
        {
            // SingleOrDefault throws InvalidOperationException if more than one history is not
            // archived.
            return HasHistory() ? History.SingleOrDefault(h => !h.Archived) : null;
        }
        public TaskHistory GetHistory(int historyId)
        {
            // Also throws if two histories share the same id.
            return HasHistory() ? History.SingleOrDefault(h => h.Id == historyId) : null;
        }
        public bool HasHistory()
        {
            return History != null && History.Any();
        }
        public bool HasDormantHistory()
        {
            // True when any history has a process that is not InProgress; each history's
            // ProcessHistory must be non-null here, since it is not checked.
            return HasHistory() && History.Any(taskHistory => taskHistory.ProcessHistory.Any(process => process.ProcessStatus != ProcessStatus.InProgress));
        }
        public DateTime CalculateNextRunTime()
        {
            // This should return the next scheduled runtime for a task based upon the task's schedule information.
            DateTime scheduledTime = DateTime.MaxValue;
            // Unscheduled tasks never run again, so they get DateTime.MaxValue.
            if (Status == TaskStatus.Unscheduled)
            {
                return scheduledTime;
            }
            // A missing NextRunDate counts as the current UTC time.
            scheduledTime = NextRunDate ?? DateTime.UtcNow;
            // Do not adjust the next runtime for tasks that have not run yet.
            if (RepeatType == RepeatType.Once || scheduledTime <= DateTime.UtcNow)
            {
                switch (RepeatType)
                {
                    case RepeatType.Unitialized:
                    case RepeatType.Once:
                        scheduledTime = DateTime.MaxValue;
                        break;
                    // An existing NextRunDate first moves forward one interval, then keeps
                    // stepping until it is not before now. For example, three days ago with
                    // RepeatTimes 2 gives one day ago, then tomorrow.
                    case RepeatType.Daily:
                        if (NextRunDate != null) scheduledTime = scheduledTime.AddDays(RepeatTimes);
                        while (scheduledTime < DateTime.UtcNow)
                        {
                            scheduledTime = scheduledTime.AddDays(RepeatTimes);
                        }
                        break;
                    case RepeatType.Weekly:
                        if (NextRunDate != null) scheduledTime = scheduledTime.AddDays(RepeatTimes * 7);
                        while (scheduledTime < DateTime.UtcNow)
                        {
                            scheduledTime = scheduledTime.AddDays(RepeatTimes * 7);
                        }
                        break;
                    // AddMonths and AddYears clamp to the last valid day, so January 31 plus one
                    // month gives February 28 or 29.
                    case RepeatType.Monthly:
                        if (NextRunDate != null) scheduledTime = scheduledTime.AddMonths(RepeatTimes);
                        while (scheduledTime < DateTime.UtcNow)
                        {
                            scheduledTime = scheduledTime.AddMonths(RepeatTimes);
                        }
                        break;
                    case RepeatType.Yearly:
                        if (NextRunDate != null) scheduledTime = scheduledTime.AddYears(RepeatTimes);
                        while (scheduledTime < DateTime.UtcNow)
                        {
                            scheduledTime = scheduledTime.AddYears(RepeatTimes);
                        }
                        break;
                    // Any other repeat type keeps the unadjusted time.
                    default:
                        return scheduledTime;
                }
            }
            return scheduledTime;
        }
        public int? GetScheduledHourOfDay()
        {
            // Returns the local-time hour of NextRunDate for repeat types from Daily upward whose
            // status is CompletedWithErrors or below; otherwise null.
            if (Status <= TaskStatus.CompletedWithErrors && RepeatType >= RepeatType.Daily && NextRunDate.HasValue)
            {
                return NextRunDate.Value.ToLocalTime().Hour;
            }
            return null;
        }
    }
}
