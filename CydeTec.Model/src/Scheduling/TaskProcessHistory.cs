/*
 * Records one process step of a task run: its type, status, start and end, expected and actual
 * file and data counts, and an activity log. Equality compares Id only, so entries built with the
 * default Id 0 all match one another.
 */
using System;
using System.Collections.Generic;
using CydeTec.Core.Auditing;

namespace CydeTec.Model.Scheduling
{
	public class TaskProcessHistory
	{
		public TaskProcessHistory()
		{
		}

		public int Id { get; set; }
		public TaskProcessType ProcessType { get; set; }
		public DateTime DateStarted { get; set; }
		public DateTime? DateCompleted { get; set; }

		public ProcessStatus ProcessStatus { get; set; }
		public int ExpectedTotalFiles { get; set; }
		public long ExpectedTotalData { get; set; }

		public int NumberOfFiles { get; set; }
		public int NumberOfFolders { get; set; }
		public int NumberOfErrors { get; set; }
		public long TotalData { get; set; }

		public string ManagementReportStatistics { get; set; }

		public IEnumerable<ActivityLogEntry> ActivityLog { get; set; }

		public override bool Equals(object obj)
		{
			return obj is TaskProcessHistory && Id == (obj as TaskProcessHistory).Id;
		}

		public override int GetHashCode()
		{
			return Id.GetHashCode();
		}
	}
}
