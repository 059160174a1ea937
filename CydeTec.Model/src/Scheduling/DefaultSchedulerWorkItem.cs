/*
 * Wraps a single TaskData and answers every summary, status and lookup request from it. Status
 * text reads the wrapped task's status, but a running state is labelled by the type of the task
 * passed in, so NetworkDiscovery reads as "Skimming".
 */
using CydeTec.Core.StringUtils;
using System;

namespace CydeTec.Model.Scheduling
{
	public class DefaultSchedulerWorkItem : BaseSchedulerWorkItem
	{
		protected TaskData Task { get; private set; }

		public DefaultSchedulerWorkItem(TaskData task)
		{
			Task = task;
		}

		/// <summary>
		/// Prefers the task's own description; only when that is null or empty is the passed type
		/// name formatted instead.
		/// </summary>
		public override string GetSummary(TaskType taskType = TaskType.Uninitialized)
		{
			if (!string.IsNullOrEmpty(Task.Description))
				return Task.Description;
			return StringFormatters.FormatCamelCase(taskType.ToString());
		}

		public override string GetFullDescription(TaskType taskType = TaskType.Uninitialized)
		{
			return GetSummary(taskType);
		}

		public override string GetStatus(TaskData taskData)
		{
			switch (Task.Status)
			{
				case TaskStatus.Running:
				case TaskStatus.Run:
					return GetRunningStatus(taskData.Type);
				case TaskStatus.Pause:
					return TaskStatus.Paused.ToString();
				default:
					return Task.Status.ToString();
			}
		}

		public override TaskData GetActiveTask()
		{
			return Task;
		}

		/// <summary>
		/// Ignores taskId and returns the wrapped task.
		/// </summary>
		public override TaskData GetTask(long taskId)
		{
			return Task;
		}

		private static string GetRunningStatus(TaskType taskType)
		{
			switch (taskType)
			{
				case TaskType.NetworkDiscovery:
					return "Skimming";
				case TaskType.DeleteContainerData:
					return "Cleansing";
				case TaskType.IndexExport:
					return "Exporting";
				default:
					return TaskStatus.Running.ToString();
			}
		}
	}
}
