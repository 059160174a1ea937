/*
 * Gives the code that runs one action task a single view of its data, statistics and
 * configuration. The constructor casts the action data and its configuration to the report and
 * duplication-cleanser types; a cast that does not match leaves that property null. Most getters
 * check for null and fall back to -1, false, None, Uninitialized or null. Where a cleanser
 * configuration is present, several getters let it override the report settings. StartLocations is
 * resolved on first access and cached afterwards.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using CydeTec.Core;
using CydeTec.Model.Actions.Configurations;
using CydeTec.Model.Performance;
using CydeTec.Model.Reporting.DuplicationReports;
using CydeTec.Model.Reporting.Services;
using CydeTec.Model.Topology;
using NLog;
using CydeTec.Model.Actions.ActionData;

namespace CydeTec.Model.Actions
{
	public class ActionContext : IActionContext
	{
		public ActionContext(long taskId, IActionData actionData, IProcessStatistics statistics)
		{
			Guard.NotNull(() => actionData, actionData);
			Guard.NotNull(() => statistics, statistics);

			TaskId = taskId;
			ActionData = actionData;
			// Each of these three properties stays null when the runtime type differs, which is
			// what the getters below test for.
			ReportActionData = ActionData as ReportActionData;
			ReportConfiguration = ActionData.Configuration as ReportActionConfiguration;
			DuplicationCleanserConfiguration = ActionData.Configuration as DuplicationCleanserActionConfiguration;
			Statistics = statistics;
		}

		private static readonly Logger Log = LogManager.GetCurrentClassLogger();

		public long TaskId { get; private set; }
		public int WorkItemId { get; set; }
		public IActionData ActionData { get; private set; }
		public ReportActionData ReportActionData { get; private set; }
		public ReportActionConfiguration ReportConfiguration { get; set; }
		private DuplicationCleanserActionConfiguration DuplicationCleanserConfiguration { get; set; }
		public IProcessStatistics Statistics { get; private set; }

		public bool IsSuccessful
		{
			// Succeeds when there are no errors. Otherwise errors must be fewer than
			// TotalFileCount and something must have been processed. For example, 2 errors out of
			// 10 files with 5 processed gives true, 10 errors out of 10 gives false, and 2 errors
			// with 0 processed gives false.
			get { return Statistics.ErrorCount == 0 || ((Statistics.ErrorCount < ActionData.TotalFileCount) && ((Statistics.ProcessedCount != 0) || (Statistics.ErrorCount <= 0))); }
		}

		public bool KeepFiles
		{
			get { return ReportConfiguration != null && ReportConfiguration.OriginalFileAction == OriginalFileAction.Keep; }
		}

		public bool DeleteFiles
		{
			// A delete-report action always deletes, whatever the configuration says; any other
			// action deletes only when Remove is configured.
			get
			{
				if (ActionData is DeleteReportActionData)
				{
					return true;
				}
				return ReportConfiguration != null && ReportConfiguration.OriginalFileAction == OriginalFileAction.Remove;
			}
		}


		private IEnumerable<Location> _locations;

		public IEnumerable<Location> StartLocations
		{
			get
			{
				// The result is cached, including an empty one, so later changes to the report or
				// configuration are not picked up.
				if (_locations != null) return _locations;

				if (ReportActionData != null)
				{
					_locations = ReportActionData.GetSourceLocations();
				}
				else if (DuplicationCleanserConfiguration != null)
				{
					// The cleanser configuration only holds a report id, so the report definition
					// is fetched through the service locator to get its locations.
					IDuplicationReportService duplicationReportService = ServiceLocator.Current.GetService<IDuplicationReportService>();
					int duplicationReportId = DuplicationCleanserConfiguration.DuplicationReportId;
					DuplicationReport report = duplicationReportService.GetDuplicationReportDefinition(duplicationReportId);

					if (report != null)
					{
						_locations = new List<Location>(report.Locations);
					}
					else
						// don't do cleansing if there is no report
					{
						string reportName = DuplicationCleanserConfiguration.DuplicationReportName;
						Log.Error("Specified duplication report '{0}' was not found (id = {1})", reportName, duplicationReportId);
						_locations = new List<Location>(0);
					}
				}
				else
				{
					_locations = new List<Location>(0);
				}

				return _locations;
			}
		}

		public ActionType GetActionType()
		{
			return ActionData.Configuration.ActionType;
		}

		public string GetActionTypeName()
		{
			// A Delete action whose report configuration quarantines files is named "Quarantine";
			// every other case uses the enum name.
			string actionName = GetActionType().ToString();
			if (GetActionType() == ActionType.Delete)
			{
				var rac = ActionData.Configuration as ReportActionConfiguration;
				if (rac != null)
				{
					if (rac.QuarantineFiles == QuarantineFiles.Quarantine)
					{
						actionName = "Quarantine";
					}
				}
			}
			return actionName;
		}

		/// <summary>
		/// Returns -1 when there is no report configuration or no mapping set id in it;
		/// GetTransformationSetId follows the same rule.
		/// </summary>
		public int GetMappingSetId()
		{
			if (ReportConfiguration != null)
			{
				if (ReportConfiguration.MappingSetId.HasValue)
				{
					return ReportConfiguration.MappingSetId.Value;
				}
			}

			return -1;
		}


		public int GetTransformationSetId()
		{
			if (ReportConfiguration != null)
			{
				if (ReportConfiguration.TransformationSetId.HasValue)
				{
					return ReportConfiguration.TransformationSetId.Value;
				}
			}

			return -1;
		}

		public bool GetCreateShortcuts()
		{
			// A cleanser configuration decides on its own, using its flag and defaulting to false
			// when unset. A report configuration creates shortcuts when its explicit flag is true
			// or its original-file action is Shortcut.
			if (DuplicationCleanserConfiguration != null)
			{
				if (DuplicationCleanserConfiguration.CreateShortcuts != null)
				{
					return DuplicationCleanserConfiguration.CreateShortcuts.Value;
				}
				return false;
			}

			if (ReportConfiguration != null && ReportConfiguration.CreateShortcuts != null && ReportConfiguration.CreateShortcuts.Value)
			{
				return true;
			}
			return ReportConfiguration != null && ReportConfiguration.OriginalFileAction == OriginalFileAction.Shortcut;
		}

		public CleanUpContainerAction GetCleanupEmptyContainers()
		{
			// Returns None whenever shortcuts are created or there is no report configuration;
			// otherwise the configured value passes through.
			if (GetCreateShortcuts() || ReportConfiguration == null || ReportConfiguration.CleanupEmptyContainers == CleanUpContainerAction.None)
				return CleanUpContainerAction.None;

			return ReportConfiguration.CleanupEmptyContainers;
		}

		public Location GetTargetLocation()
		{
			// A cleanser or report configuration must be present here; with neither,
			// ReportConfiguration is null and the member access throws.
			return DuplicationCleanserConfiguration == null ? ReportConfiguration.TargetLocation : DuplicationCleanserConfiguration.QuarantineLocation;
		}

		public int GetMigrateFieldId()
		{
			if (ReportConfiguration == null || ReportConfiguration.FieldId == null)
			{
				return -1;
			}
			return ReportConfiguration.FieldId.Value;
		}

		public string GetMigrateFieldName()
		{
			return ReportConfiguration == null ? null : ReportConfiguration.FieldName;
		}

		public bool GetMigrateUnclassifiedFiles()
		{
			if (ReportConfiguration != null)
			{
				if (ReportConfiguration.MigrateUnclassifiedFiles != null)
				{
					return ReportConfiguration.MigrateUnclassifiedFiles.Value;
				}
			}
			return false;
		}

		public bool GetCopyPermissions()
		{
			if (ReportConfiguration != null)
			{
				if (ReportConfiguration.CopyPermissions != null)
				{
					return ReportConfiguration.CopyPermissions.Value;
				}
			}
			return false;
		}

		public ExistingContainerPermissionAction GetExistingContainerPermissionAction()
		{
			// Returns Uninitialized unless permission copying is on. Permission copying being on
			// also means ReportConfiguration is non-null on the next line.
			if (!GetCopyPermissions())
			{
				return ExistingContainerPermissionAction.Uninitialized;
			}

			return ReportConfiguration.ExistingContainerPermissionAction;
		}


		public bool GetMoveWithFullHierarchy()
		{
			// A cleanser that quarantines with full hierarchy forces true; otherwise the report's
			// optional flag is used, defaulting to false.
			if (null != DuplicationCleanserConfiguration && DuplicationCleanserConfiguration.QuarantineWithFullHierarchy)
				return true;

			if (ReportConfiguration != null)
			{
				if (ReportConfiguration.MoveWithFullHierarchy != null)
				{
					return ReportConfiguration.MoveWithFullHierarchy.Value;
				}
			}
			return false;
		}

		public bool GetMoveWithRelativeHierarchy()
		{
			if (ReportConfiguration != null)
			{
				if (ReportConfiguration.MoveWithRelativeHierarchy != null)
				{
					return ReportConfiguration.MoveWithRelativeHierarchy.Value;
				}
			}
			return false;
		}

		public bool GetKeepParentContainer()
		{
			// Always true for cleanser actions and for report Delete actions; other report actions
			// use their optional flag, defaulting to false.
			if (null != DuplicationCleanserConfiguration || (ReportConfiguration != null && ReportConfiguration.ActionType == ActionType.Delete))
				return true;

			if (ReportConfiguration != null)
			{
				if (ReportConfiguration.KeepParentContainer != null)
				{
					return ReportConfiguration.KeepParentContainer.Value;
				}
			}
			return false;
		}

		public int GetMaxContainerDepth()
		{
			// Returns -1 when there is no report configuration or the depth is unset.
			return ReportConfiguration == null || ReportConfiguration.MaxContainerDepth == null ? -1 : ReportConfiguration.MaxContainerDepth.Value;
		}
	}
}
