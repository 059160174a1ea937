/*
 * Wraps an export task, or through its other constructors holds only a status report with a
 * message or an exported file's details. Summary and lookup read the task, and status goes through
 * the base Run/Pause mapping.
 */
using System.Threading.Tasks;
using CydeTec.Core;
using TaskStatus = CydeTec.Model.Scheduling.TaskStatus;

namespace CydeTec.Model.Scheduling
{
	public class ExportSchedulerWorkItem : BaseSchedulerWorkItem
	{
		private readonly TaskData _task;

		public ExportSchedulerWorkItem(TaskData task)
		{
			Guard.NotNull(()=> task, task);
			_task = task;
		}

		/// <summary>
		/// Only the TaskData constructor sets _task; this constructor and the file constructor
		/// leave it null and set StatusReport instead.
		/// </summary>
		public ExportSchedulerWorkItem(string message)
		{
			StatusReport = new ExportSchedulerWorkItemStatusReport(message);
		}

		public ExportSchedulerWorkItem(string exportFile, long fileSize)
		{
			StatusReport = new ExportSchedulerWorkItemStatusReport(exportFile, fileSize);
		}

		public ExportSchedulerWorkItemStatusReport StatusReport { get; set; }

		public override string GetSummary(TaskType taskType = TaskType.Uninitialized)
		{
			if (!string.IsNullOrEmpty(_task.Description))
				return _task.Description;
			return Core.StringUtils.StringFormatters.FormatCamelCase(taskType.ToString());
		}

		public override string GetFullDescription(TaskType taskType = TaskType.Uninitialized)
		{
			return GetSummary(taskType);
		}

		public override string GetStatus(TaskData task)
		{
			return GetStatus(task.Status);
		}

		public override TaskData GetActiveTask()
		{
			return _task;
		}

		public override TaskData GetTask(long taskId)
		{
			return _task;
		}
	}
}
