using System;
using System.Collections.Generic;
using System.Linq;

using CydeTec.Model.Topology;
using CydeTec.Model.Analysis;
using CydeTec.Model.CredentialManagement;
using CydeTec.Model.Configuration;
using CydeTec.Model.Scheduling;
using CydeTec.Model.Security;

namespace CydeTec.Model.Indexing
{
	/// <summary>
	/// Object containing all the Index information
	/// </summary>
	public class Index : BaseSchedulerWorkItem
	{

		/// <summary>
		/// Gets or sets the index identifier.
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets the analysis types.
		/// </summary>
		public IEnumerable<AnalysisType> AnalysisTypes
		{
			// Template must be set before reading these template-backed members, or they throw.
			get { return Template.AnalysisTypes; }
		}

		/// <summary>
		/// Gets the associated metadata field ids.
		/// </summary>
		public IEnumerable<int> MetadataFieldIds
		{
			get
			{
				return Template.MetadataFieldIds;
			}
		}
		/// <summary>
		/// Gets the field ids of the conditional analysis filters.
		/// </summary>
		public IEnumerable<int> ConditionalFieldIds
		{
			get
			{
				return Template.ConditionalAnalysisFilters.Select(caf => caf.FieldId);
			}
		}

		/// <summary>
		/// Gets or sets the index template.
		/// </summary>
		/// <value>
		/// The index template.
		/// </value>
		public IndexTemplate Template { get; set; }

		/// <summary>
		/// Gets or sets the start location.
		/// </summary>
		public Location StartLocation { get; set; }

		/// <summary>
		/// Gets or sets the Save Date.
		/// </summary>
		public DateTime? DateModified { get; set; }

		/// <summary>
		/// Gets or sets the credential used by the credential manager.
		/// </summary>
		/// <value>The credential.</value>
		public Credential Credential { get; set; }

		/// <summary>
		/// Gets or sets the credential location identifier.
		/// </summary>
		public int? CredentialLocationId { get; set; }

		/// <summary>
		/// Gets or sets the ignored locations.
		/// </summary>
		/// <value>The ignored locations.</value>
		public IEnumerable<string> IgnoredLocations { get; set; }

		/// <summary>
		/// Gets the list of allow=ed principles
		/// </summary>
		public IEnumerable<SecurityPrincipal> AllowedPrincipals { get; set; }

		/// <summary>
		/// Gets or sets the option.
		/// </summary>
		public IEnumerable<SystemSetting> Options
		{
			set { Template.Options = value; }
			get { return Template.Options; }
		}

		/// <summary>
		/// Gets the last export date.
		/// </summary>
		/// <value>The last export date.</value>
		public DateTime? LastExportDate { get; set; }
		/// <summary>
		/// Gets or sets the last major export version.
		/// </summary>
		/// <value>The last major export version.</value>
		public int LastExportMajorVersion { get; set; }
		/// <summary>
		/// Gets or sets the last minor export version.
		/// </summary>
		/// <value>The last minor export version.</value>
		public int LastExportMinorVersion { get; set; }

		/// <summary>
		/// Gets or sets the scheduled tasks.
		/// </summary>
		/// <value>
		/// The scheduled tasks.
		/// </value>
		public IEnumerable<TaskData> ScheduledTasks { get; set; }

		public string GetLastExportFullVersion()
		{
			// Joins the two parts with a dot, e.g. major 3 and minor 12 give "3.12".
			return LastExportMajorVersion + "." + LastExportMinorVersion;
		}

		public SystemSetting this[string key]
		{
			set
			{
				Template[key] = value;
			}
			get
			{
				return Template[key];
			}
		}

		/// <summary>
		/// Determines whether this instance is processed.
		/// </summary>
		/// <returns/>
		public bool IsProcessed()
		{
			if (ScheduledTasks != null && ScheduledTasks.Any())
			{
				var task = GetTask(TaskType.ProcessIndex);
				return task != null && task.IsExecuted();
			}
			return false;
		}

		/// <summary>
		/// Determines whether this instance is skimmed.
		/// </summary>
		/// <returns/>
		public bool IsSkimmed()
		{
			var task = GetTask(TaskType.ProcessIndex);
			return task != null && task.IsProcessComplete(TaskProcessType.Skim);
		}

		/// <summary>
		/// Determines whether this instance is analysed.
		/// </summary>
		/// <returns/>
		public bool IsAnalysed()
		{
			var task = GetTask(TaskType.ProcessIndex);
			return task != null && task.IsProcessComplete(TaskProcessType.Analysis);
		}

		/// <summary>
		/// Determines whether this instance is active.
		/// </summary>
		/// <returns/>
		public bool IsActive()
		{
			var task = GetActiveTask();
			// Strictly below Paused, so a paused task does not make IsActive true, unlike the
			// active check in the report factory, which counts Paused too.
			return task != null && task.Status < TaskStatus.Paused;
		}

		/// <summary>
		/// Gets the index status with respect to changes after the last export.
		/// </summary>
		/// <returns>The delta index status.</returns>
		public IndexStatus GetDeltaIndexStatus()
		{
			//First check index task
			var task = GetTask(TaskType.ProcessIndex);
			// A null LastExportDate makes the lifted comparison false, so an index never exported
			// reports NoChanges here.
			if (task != null && (task.LastScheduleRunDate > LastExportDate)) return IndexStatus.FullyProcessed;

			//If process index hasn't run, then check and see if we ran reclassify since last
			//export.
			var reclassifyTask = GetTask(TaskType.Classify);
			return reclassifyTask != null && (reclassifyTask.LastScheduleRunDate > LastExportDate) ? IndexStatus.ReclassificationOnly : IndexStatus.NoChanges;
		}

		/// <summary>
		/// Gets the task.
		/// </summary>
		/// <param name="taskType">Type of the task.</param>
		/// <returns/>
		public TaskData GetTask(TaskType taskType)
		{
			if (ScheduledTasks != null && ScheduledTasks.Any())
			{
				var tasks = ScheduledTasks.Where(t => t.Type == taskType).ToList();
				// With several tasks of the same type, the first in ScheduledTasks order wins.
				if (tasks.Any()) return tasks.ElementAt(0);
			}
			return null;
		}

		public bool IsLocal()
		{
			return StartLocation.IsLocalPath;
		}

		public bool IsImported()
		{
			return StartLocation != null && StartLocation.IsImported;
		}

		public bool HasBeenExported()
		{
			return LastExportDate.HasValue;
		}

		public override string GetSummary(TaskType taskType = TaskType.Uninitialized)
		{
			switch (taskType)
			{
				case TaskType.ProcessIndex:
					return string.Format("Processing Index: {0}", Name);
				case TaskType.Classify:
					return string.Format("Reclassifying Index: {0}", Name);
				case TaskType.IndexExport:
					return string.Format("Exporting Index: {0}", Name);
				default:
					return string.Format("Unknown Action on {0}", Name);
			}
		}

		public override string GetFullDescription(TaskType taskType = TaskType.Uninitialized)
		{
			return GetSummary(taskType);
		}

		public override string GetStatus(TaskData taskData)
		{
			// Looks the task up by type, not by Id, and throws if this index has no task of that
			// type.
			var readOnlyTaskData = GetTask(taskData.Type);
			return GetStatus(readOnlyTaskData.Status);
		}

		public override TaskData GetActiveTask()
		{
			return GetActiveTask(ScheduledTasks);
		}

		public override TaskData GetTask(long taskId)
		{
			return GetTask(ScheduledTasks, taskId);
		}

		public override bool IsStoppable
		{
			get
			{
				var task = GetActiveTask();
				if (task == null) return false;
				var process = task.GetRunningProcess();
				if (process == null) return false;

				// These process types cannot be stopped once running; any other running process
				// can.
				if (process.ProcessType == TaskProcessType.VerifyIndex ||
						process.ProcessType == TaskProcessType.ApplyConditionalField ||
						process.ProcessType == TaskProcessType.RecalculateFields || process.ProcessType == TaskProcessType.Reclassification ||
						process.ProcessType == TaskProcessType.CalculateStatistics) return false;
				return true;
			}
		}

		public TaskData GetLastExecutedTask()
		{
			if (ScheduledTasks == null || !ScheduledTasks.Any()) return null;
			// A null LastScheduleRunDate sorts last, so tasks that never ran are picked only when
			// none has run.
			return ScheduledTasks.OrderByDescending(t => t.LastScheduleRunDate).FirstOrDefault();
		}

		public override bool Equals(object obj)
		{
			// Indexes are equal by Id alone, as with IndexTemplate.
			return obj is Index && Id == (obj as Index).Id;
		}

		public override int GetHashCode()
		{
			return Id.GetHashCode();
		}

		public override string ToString()
		{
			return string.Format("Id: {0}; Name: {1}; Start Location: [{2}]; Template: [{3}]", Id, Name, StartLocation, Template.Name);
		}
	}
}
