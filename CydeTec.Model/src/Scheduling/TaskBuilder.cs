/*
 * Builds TaskData, TaskHistory and TaskProcessHistory objects with checked inputs and filled-in
 * defaults. The TaskData overloads differ in what they set. One keeps the description as given and
 * defaults history to an empty list. The other defaults description and parameters to empty
 * strings but leaves history as passed. BuildTaskHistory can attach a placeholder task made from
 * an ID alone.
 */
using System;
using System.Collections.Generic;
using CydeTec.Core;
using CydeTec.Core.Auditing;
using CydeTec.Core.Performance;

namespace CydeTec.Model.Scheduling
{
	public static class TaskBuilder
	{
		/// <summary>
		/// Creates a placeholder task with uninitialized type, Unscheduled status, next run at
		/// DateTime.MaxValue and order 0.
		/// </summary>
		public static TaskData Build(long id)
		{
			Guard.ArgumentNotGreaterThanZero(id, "id");

			return Build(id, TaskType.Uninitialized, TaskStatus.Unscheduled, DateTime.MaxValue, 0);
		}

		public static TaskData Build(long id, TaskType type, TaskStatus status, DateTime ? nextRunDate, int order, DateTime? lastRunDate = null, IEnumerable<TaskHistory> history = null, string description = null, string createdBy = null, string editedBy = null, RepeatType repeatType = RepeatType.Unitialized, int repeatTimes = 0)
		{
			Guard.ArgumentNotGreaterThanZero(id, "id");
			// Dates are UTC-checked only when present; null next or last run dates pass through
			// unchecked.
			if (nextRunDate != null)
				Guard.ArgumentNotUtcDate(nextRunDate.Value, "nextRunDate");
			if (lastRunDate != null)
				Guard.ArgumentNotUtcDate(lastRunDate.Value, "lastRunDate");

			// LastUpdateDate takes the build time. HighPriority starts false and ExecuteParams
			// starts empty, while a null description stays null. A null history is replaced by a
			// new empty list.
			return new TaskData
				{
					ID = id,
					Type = type,
					Status = status,
					NextRunDate = nextRunDate,
					LastScheduleRunDate = lastRunDate,
					RepeatType = repeatType,
					RepeatTimes = repeatTimes,
					LastUpdateDate = DateTime.UtcNow,
					HighPriority = false,
					ExecuteParams = string.Empty,
					Description = description,
					CreatedBy = createdBy,
					EditedBy = editedBy,
					Order = order,
					History = history ?? new List<TaskHistory>()
				};
		}

		/// <summary>
		/// With ten arguments this call resolves to the Scheduled overload below. The copy gets
		/// status Scheduled, null CreatedBy and EditedBy, and the parent's History object itself
		/// rather than a copy. Order and LastScheduleRunDate are not carried over.
		/// </summary>
		public static TaskData BuildFrom(TaskData parent, TaskType type)
		{
			return Build(parent.ID, type, parent.NextRunDate, parent.RepeatType, parent.RepeatTimes, parent.HighPriority, parent.ExecuteParams, parent.Description, null, parent.History);
		}


		public static TaskData Build(long id, TaskType type, DateTime? nextRunDate, RepeatType repeatType, int repeatTimes, bool highPriority, string executeParams = null, string description = null, string user = null, IEnumerable<TaskHistory> history = null)
		{
			return Build(id, type, TaskStatus.Scheduled, nextRunDate, repeatType, repeatTimes, highPriority, executeParams, description, user, history);
		}

		/// <summary>
		/// Unlike the overload above, this one neither checks id nor sets Order or
		/// LastScheduleRunDate. CreatedBy is set only when id is 0 or below, so an existing task
		/// records only EditedBy.
		/// </summary>
		public static TaskData Build(long id, TaskType type, TaskStatus status, DateTime ? nextRunDate, RepeatType repeatType, int repeatTimes, bool highPriority, string executeParams, string description, string user, IEnumerable<TaskHistory> history)
		{
			if (nextRunDate != null)
				Guard.ArgumentNotUtcDate(nextRunDate.Value, "nextRunDate");

			return new TaskData
			{
				ID = id,
				Type = type,
				Status = status,
				NextRunDate = nextRunDate,
				RepeatType = repeatType,
				RepeatTimes = repeatTimes,
				LastUpdateDate = DateTime.UtcNow,
				HighPriority = highPriority,
				ExecuteParams = executeParams ?? string.Empty,
				Description = description ?? string.Empty,
				CreatedBy = (id <= 0) ? user : null,
				EditedBy = user,
				History = history
			};
		}

		public static TaskHistory BuildTaskHistory(int id, DateTime dateStarted, DateTime? dateCompleted, ProcessStatus status, IEnumerable<TaskProcessHistory> processHistory, bool archived, string statusReport, string user, long taskId = 0)
		{
			// A positive taskId attaches a placeholder task built from that ID alone; 0 or below
			// attaches null.
			return BuildTaskHistory(id, dateStarted, dateCompleted, status, processHistory, archived, statusReport, user, taskId > 0 ? Build(taskId) : null);
		}

		public static TaskHistory BuildTaskHistory(int id, DateTime dateStarted, DateTime? dateCompleted, ProcessStatus status, IEnumerable<TaskProcessHistory> processHistory, bool archived, string statusReport, string user, TaskData task)
		{
			Guard.ArgumentNotGreaterThanZero((int)status, "status");
			Guard.ArgumentEmpty(dateStarted, "dateStarted");
			Guard.ArgumentNotUtcDate(dateStarted, "dateStarted");

			if (dateCompleted != null)
				Guard.ArgumentNotUtcDate(dateCompleted.Value, "dateCompleted");

			// ProcessHistory falls back to an empty list when null, but Task may stay null.
			return new TaskHistory
			{
				Id = id,
				DateStarted = dateStarted,
				DateCompleted = dateCompleted,
				Status = status,
				Archived = archived,
				StatusReport = statusReport,
				ProcessHistory = processHistory ?? new List<TaskProcessHistory>(),
				User = user,
				Task = task
			};
		}

		public static TaskProcessHistory BuildProcessHistory(TaskProcessType processType, DateTime dateStarted, DateTime? dateCompleted, ProcessStatus processStatus, int expectedTotalFiles, long expectedTotalData, int numberOfFiles, int numberOfErrors, long totalData, int numberOfFolders, string mrdStatistics = null)
		{
			// Fixes Id at 0 and leaves ActivityLog null.
			return BuildProcessHistory(0, processType, dateStarted, dateCompleted, processStatus, expectedTotalFiles, expectedTotalData, numberOfFiles, numberOfErrors, totalData, numberOfFolders, mrdStatistics, null);
		}

		public static TaskProcessHistory BuildProcessHistory(int id, TaskProcessType processType, DateTime dateStarted, DateTime? dateCompleted, ProcessStatus processStatus, int expectedTotalFiles, long expectedTotalData, int numberOfFiles, int numberOfErrors, long totalData, int numberOfFolders, string mrdStatistics = null, IEnumerable<ActivityLogEntry> activityLog = null)
		{
			Guard.ArgumentNotGreaterThanZero((int)processType, "processType");
			Guard.ArgumentNotGreaterThanZero((int)processStatus, "processStatus");
			Guard.ArgumentEmpty(dateStarted, "dateStarted");
			Guard.ArgumentNotUtcDate(dateStarted, "dateStarted");

			if (dateCompleted != null)
				Guard.ArgumentNotUtcDate(dateCompleted.Value, "dateCompleted");

			Guard.ArgumentNegative(numberOfFiles, "numberOfFiles");			
			Guard.ArgumentNegative(numberOfFolders, "numberOfFolders");
			Guard.ArgumentNegative(numberOfErrors, "numberOfErrors");
			Guard.ArgumentNegative(expectedTotalFiles, "expectedTotalFiles");
			Guard.ArgumentNegative(expectedTotalData, "expectedTotalData");
			Guard.ArgumentNegative(totalData, "totalData");

			// ActivityLog is stored as given, so unlike TaskHistory.ProcessHistory it can be null.
			return new TaskProcessHistory
			{
				Id = id,
				ProcessType = processType,
				DateStarted = dateStarted,
				DateCompleted = dateCompleted,
				ProcessStatus = processStatus,
				ExpectedTotalFiles = expectedTotalFiles,
				ExpectedTotalData = expectedTotalData,
				NumberOfFiles = numberOfFiles,
				NumberOfFolders = numberOfFolders,
				NumberOfErrors = numberOfErrors,
				TotalData = totalData,
				ActivityLog = activityLog,
				ManagementReportStatistics = mrdStatistics
			};
		}
	}
}
