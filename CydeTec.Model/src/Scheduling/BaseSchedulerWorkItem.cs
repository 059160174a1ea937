/*
 * Supplies the shared base for scheduler work items. Subclasses provide summaries, status text and
 * task lookup. Protected helpers find a task by ID, choose the active task from a sequence, and
 * turn Run and Pause into Running and Paused labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CydeTec.Model.Scheduling
{
	public abstract class BaseSchedulerWorkItem : ISchedulerWorkItem
	{
		public abstract string GetSummary(TaskType taskType = TaskType.Uninitialized);
		public abstract string GetFullDescription(TaskType taskType = TaskType.Uninitialized);
		public abstract string GetStatus(TaskData task);

		public abstract TaskData GetActiveTask();
		public abstract TaskData GetTask(long taskId);

		/// <summary>
		/// Returns null for a null or empty sequence; otherwise Single throws when no task, or more
		/// than one task, has the ID.
		/// </summary>
		protected TaskData GetTask(IEnumerable<TaskData> tasks, long taskId)
		{
			if (tasks == null || tasks.Any() == false)
				return null;

			return tasks.Single(t => t.ID == taskId);
		}

		/// <summary>
		/// Picks, in this order, the first task whose status sorts below Completed, then the first
		/// Queued task, then the task with the latest LastScheduleRunDate; returns null when there
		/// are no tasks.
		/// </summary>
		protected TaskData GetActiveTask(IEnumerable<TaskData> tasks)
		{
			if (tasks == null || tasks.Any() == false)
				return null;

			var runningTasks = tasks.Where(t => t.Status < TaskStatus.Completed).ToList();
			if (runningTasks.Any())
				return runningTasks.First();

			var queuedTasks = tasks.Where(t => t.Status == TaskStatus.Queued).ToList();
			if (queuedTasks.Any())
				return queuedTasks.First();

			return tasks.OrderByDescending(t => t.LastScheduleRunDate).FirstOrDefault();
		}

		protected string GetStatus(TaskStatus status)
		{
			switch (status)
			{
				case TaskStatus.Run:
					return TaskStatus.Running.ToString();
				case TaskStatus.Pause:
					return TaskStatus.Paused.ToString();
				default:
					return status.ToString();
			}
		}

		public virtual bool IsStoppable
		{
			get
			{
				return false;
			}
		}
	}
}
