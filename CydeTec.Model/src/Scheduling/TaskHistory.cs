/*
 * Holds one run of a task with its per-process records, and derives running time, progress,
 * estimates and totals from them. Most queries go through GetRunningProcess, which caches the
 * single in-progress process in _runningProcess. The cache is reused while that process is still
 * in progress and still present. Progress feeds the duration estimate, and the running process's
 * start time feeds running time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CydeTec.Core.Performance;

namespace CydeTec.Model.Scheduling
{
	public class TaskHistory
	{
		private TaskProcessHistory _runningProcess;

		public TaskHistory()
		{
			_runningProcess = null;
		}

		public int Id { get; set; }
		public DateTime DateStarted { get; set; }
		public DateTime? DateCompleted { get; set; }
		public ProcessStatus Status { get; set; }
		public bool Archived { get; set; }
		public string User { get; set; }
		public string StatusReport { get; set; }
		public IEnumerable<TaskProcessHistory> ProcessHistory { get; set; }
		public TaskData Task { get; set; }

		public TimeSpan GetRunningTime()
		{
			var runningProcess = GetRunningProcess();
			if (runningProcess == null)
				return TimeSpan.Zero;

			return StatisticsCalculator.CalculateDuration(runningProcess.DateStarted, DateTime.UtcNow);
		}

		public TaskProcessHistory GetRunningProcess()
		{
			if (ProcessHistory == null)
				return null;

			// Contains relies on TaskProcessHistory equality, which compares Ids only. The cache
			// is replaced only when exactly one process is in progress; with none or several, the
			// earlier cached value, possibly null, is returned unchanged.
			if (_runningProcess == null || _runningProcess.ProcessStatus != ProcessStatus.InProgress || !ProcessHistory.Contains(_runningProcess))
			{
				var processes = ProcessHistory.Where(ph => ph.ProcessStatus == ProcessStatus.InProgress).ToList();
				if (processes.Count() == 1)
					_runningProcess = processes.FirstOrDefault();
			}

			return _runningProcess;
		}

		public TaskProcessHistory GetProcess(TaskProcessType processType)
		{
			if (ProcessHistory == null)
				return null;

			// SingleOrDefault throws when two processes share the type.
			return ProcessHistory.SingleOrDefault(ph => ph.ProcessType == processType);
		}

		public TimeSpan GetEstimatedDuration()
		{
			if (Status == ProcessStatus.InProgress)
			{
				var runningProcess = GetRunningProcess();
				if (runningProcess == null)
					return TimeSpan.Zero;

				return GetEstimatedDuration(runningProcess.ProcessType);
			}
			
			// A completed run reports its actual length. Any other status, or a completed run
			// without DateCompleted, gives zero.
			if (Status == ProcessStatus.Completed)
			{
				if (DateCompleted != null)
					return ((DateTime) DateCompleted).Subtract(DateStarted);
			}

			return TimeSpan.Zero;
		}

		public TimeSpan GetEstimatedDuration(TaskProcessType processType)
		{
			var estimatedDuration = TimeSpan.Zero;

			var progress = GetProgress(ProgressType.TotalData);

			if (progress == null)
				progress = GetProgress();

			// Estimates only from a percentage of at least 5, preferring data progress over file
			// progress. Example: 10 minutes running at 25% gives 10 / 0.25 = 40 minutes in total.
			if (progress != null && progress.Unit == ProgressUnit.Percentage && progress.Value >= 5)
			{
				var runningTime = GetRunningTime();

				var estimatedDurationInTicks = runningTime.Ticks / (progress.Value / (double)100);
				estimatedDuration = new TimeSpan((long) estimatedDurationInTicks);
			}

			return estimatedDuration;
		}

		public TimeSpan GetDuration(TaskProcessType processType = TaskProcessType.Uninitialized)
		{
			// With a process type, only a completed entry of that type counts. Without a type, the
			// whole run is measured up to DateCompleted, or up to now while unfinished.
			if (processType != TaskProcessType.Uninitialized)
			{
				var taskProcess = ProcessHistory.SingleOrDefault(ph => ph.ProcessType == processType && ph.ProcessStatus == ProcessStatus.Completed);
				if (taskProcess == null || taskProcess.DateCompleted.HasValue == false)
					return TimeSpan.Zero;

				return StatisticsCalculator.CalculateDuration(taskProcess.DateStarted, taskProcess.DateCompleted.Value);
			}

			return StatisticsCalculator.CalculateDuration(DateStarted, DateCompleted.HasValue ? DateCompleted.Value : DateTime.UtcNow);
		}

		public ProgressStatistic GetProgress(ProgressType type = ProgressType.FilesAnalyzed)
		{
			ProgressStatistic progress = null;
			var runningProcess = GetRunningProcess();
			if (runningProcess != null)
			{
				if (type == ProgressType.FilesAnalyzed)
				{
					// File progress is a percentage when an expected total exists, a raw count
					// when only files were counted, and null otherwise. Data progress exists only
					// as a percentage.
					if (runningProcess.ExpectedTotalFiles > 0)
						progress = ProgressStatisticBuilder.Build(StatisticsCalculator.CalculatePercentage(runningProcess.ExpectedTotalFiles, runningProcess.NumberOfFiles), ProgressUnit.Percentage);
					else if (runningProcess.NumberOfFiles > 0)
						progress = ProgressStatisticBuilder.Build(runningProcess.NumberOfFiles, ProgressUnit.Value);
				}
				else if(type == ProgressType.TotalData && runningProcess.ExpectedTotalData > 0)
					progress = ProgressStatisticBuilder.Build(StatisticsCalculator.CalculatePercentage(runningProcess.ExpectedTotalData, runningProcess.TotalData), ProgressUnit.Percentage);
			}
			return progress;
		}

		public bool IsProcessComplete(TaskProcessType processType)
		{
			if (ProcessHistory == null || !ProcessHistory.Any())
				return false;

			return ProcessHistory.Where(ph => ph.ProcessType == processType && ph.ProcessStatus == ProcessStatus.Completed).Count() > 0;
		}

		public int GetTotalFileCount()
		{
			if (ProcessHistory == null || !ProcessHistory.Any())
				return 0;

			// Sum over ints runs checked, so a total beyond int.MaxValue throws OverflowException.
			return ProcessHistory.Sum(ph => ph.NumberOfFiles);
		}

		public long GetTotalData()
		{
			if (ProcessHistory == null || !ProcessHistory.Any())
				return 0;
			return ProcessHistory.Sum(ph => ph.TotalData);
		}
	}
}
