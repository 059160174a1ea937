/*
 * Creates in-memory action data for real-time report views and their exports straight from a
 * request DTO. One factory serves data table, file list and container list views; the other serves
 * file and container list exports. Both copy the user, saved view, selections and security names
 * from the DTO. RealtimeReportActionData exposes these through simple getters that read the saved
 * view for location, area of interest and configuration. RealtimeExportReportActionData adds file
 * and container dictionaries and a column filter, and turns their keys into id lists or CSV
 * strings.
 */
using System;
using System.Collections.Generic;
using CydeTec.Core;
using CydeTec.Model.Data;
using CydeTec.Model.Data.DbModel;
using CydeTec.Model.Scheduling;
using CydeTec.Model.Topology;
using System.Linq;
using CydeTec.Model.Actions.Configurations;
using CydeTec.Model.Actions.Dto;
using CydeTec.Model.Reporting;
using CydeTec.Model.Reporting.SavedViews;

namespace CydeTec.Model.Actions.ActionData
{
    /// <summary>
    /// None of the report-type checks from the markup, migrate or metadata factories run here; only
    /// the guards in Create do.
    /// </summary>
    public class RealtimeActionDataFactory : ActionDataFactoryBase
    {
        private readonly ICollection<ActionType> _supportedActionTypes = new List<ActionType>
        {
            ActionType.DataTable,
            ActionType.DataTableExport,
            ActionType.FileList,
            ActionType.ContainerList
        };

        public override IEnumerable<ActionType> SupportedActionTypes => _supportedActionTypes;

        public override IActionData Create(DbActionData db)
        {
            throw new NotImplementedException();
        }

        public override ActionConfiguration CreateConfiguration(DbActionData db)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Selections are not required here and may be null, in which case GetSelectionCsv returns
        /// an empty string. HasData is left at its default of false.
        /// </summary>
        public override IActionData Create(ActionDataDto dto)
        {
            Guard.ArgumentNull(dto, nameof(dto));
            Guard.ArgumentNull(dto.SavedView, nameof(dto.SavedView));
            Guard.ArgumentNullOrEmpty(dto.CurrentUser, nameof(dto.CurrentUser));
            VerifyActionType(dto.ActionType);

            // SecurityNames is read from the saved view, which the guard above has already made
            // non-null.
            return new RealtimeReportActionData()
            {
                ActionType = dto.ActionType,
                SavedView = dto.SavedView,
                Username = dto.CurrentUser,
                Selections = dto.Selections,
                SecurityNames = dto.SavedView.SecurityNames
            };
        }
    }

    public class RealtimeExportActionDataFactory : ActionDataFactoryBase
    {
        private readonly ICollection<ActionType> _supportedActionTypes = new List<ActionType>
        {
            ActionType.FileListExport,
            ActionType.ContainerListExport
        };

        public override IEnumerable<ActionType> SupportedActionTypes => _supportedActionTypes;

        public override IActionData Create(DbActionData db)
        {
            throw new NotImplementedException();
        }

        public override ActionConfiguration CreateConfiguration(DbActionData db)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Validation comes first, then the per-type rule: a file list export must carry a column
        /// filter, while a container list export may omit it.
        /// </summary>
        public override IActionData Create(ActionDataDto dto)
        {
            VerifyNewAction(dto);

            if (dto.ActionType == ActionType.FileListExport)
            {
                Guard.ArgumentNull(dto.ColumnFilter, nameof(dto.ColumnFilter));
            }

            // A supplied filter is converted with ActionColumnFilter.Create; a missing one stays
            // null.
            ActionColumnFilter columnFilter = dto.ColumnFilter == null ? null : ActionColumnFilter.Create(dto.ColumnFilter);

            return new RealtimeExportReportActionData()
            {
                ActionType = dto.ActionType,
                SavedView = dto.SavedView,
                Username = dto.CurrentUser,
                ColumnFilter = columnFilter,
                Selections = dto.Selections,
                Files = dto.Files,
                Containers = dto.Containers,
                SecurityNames = dto.SavedView.SecurityNames
            };
        }

        /// <summary>
        /// Unlike the non-export factory, exports require at least one selection as well as a saved
        /// view and a non-empty user.
        /// </summary>
        private void VerifyNewAction(ActionDataDto dto)
        {
            Guard.ArgumentNull(dto, nameof(dto));
            Guard.ArgumentNull(dto.SavedView, nameof(dto.SavedView));
            Guard.ArgumentNullOrEmpty(dto.CurrentUser, nameof(dto.CurrentUser));
            Guard.ArgumentNullOrEmpty(dto.Selections, nameof(dto.Selections));
            VerifyActionType(dto.ActionType);
        }
    }

    /// <summary>
    /// Plain holder filled by the factories through property setters; the internal constructor
    /// keeps creation inside this assembly. The adapter getters read SavedView directly and rely on
    /// the factories' non-null guard.
    /// </summary>
    public class RealtimeReportActionData : IActionData, IProvideDependencies, ISchedulerWorkItem, IReportActionDataAdapter
    {
        internal RealtimeReportActionData() { }

        public ActionType ActionType { get; set; }
        public string Username { get; set; }
        public string SecurityNames { get; set; }
        public bool HasData { get; set; }

        public SavedView SavedView { get; set; }
        public IDictionary<int, string> Selections { get; set; }

        #region Not Implemented

        public int Id
        {
            get { throw new NotImplementedException(); }
            set
            {
                throw new NotImplementedException();
            }
        }

        public ActionConfiguration Configuration
        {
            get { throw new NotImplementedException(); }

            set
            {
                throw new NotImplementedException();
            }
        }

        public TaskData Task
        {
            get { throw new NotImplementedException(); }
            set
            {
                throw new NotImplementedException();
            }
        }

        public int TotalFileCount
        {
            get { throw new NotImplementedException(); }
            set
            {
                throw new NotImplementedException();
            }
        }

        public long TotalFileSize
        {
            get { throw new NotImplementedException(); }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string GetSummary(TaskType taskType = TaskType.Uninitialized)
        {
            throw new NotImplementedException();
        }

        public string GetFullDescription(TaskType taskType = TaskType.Uninitialized)
        {
            throw new NotImplementedException();
        }

        public string GetStatus(TaskData task)
        {
            throw new NotImplementedException();
        }

        public TaskData GetActiveTask()
        {
            throw new NotImplementedException();
        }

        public TaskData GetTask(long taskId)
        {
            throw new NotImplementedException();
        }

        public bool IsStoppable { get; private set; }

        public Dependencies GetDependencies()
        {
            throw new NotImplementedException();
        }

        public IEnumerable<Location> GetSourceLocations()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Real-time actions report no management event and no statistics.
        /// </summary>
        public ManagementReportEvent ManagementReportEvent { get { return ManagementReportEvent.Uninitialized; } }

        public IEnumerable<ManagementReportLocationStatistics> ManagementReportStatistics { get { return null; } }

        public string GetOptionsSummary()
        {
            throw new NotImplementedException();
        }

        #endregion Not Implemented

        public IActionCreationContext CreationContext { get; set; }

        public ActionType GetActionType()
        {
            return ActionType;
        }

        public SavedView GetSavedView()
        {
            return SavedView;
        }

        public SavedViewConfiguration GetSavedViewConfiguration()
        {
            return SavedView.Configuration;
        }

        /// <summary>
        /// Joins selection ids in dictionary enumeration order, so keys 3 and 7 give "3,7"; null
        /// selections give an empty string.
        /// </summary>
        public virtual string GetSelectionCsv()
        {
            if (Selections == null)
            {
                return string.Empty;
            }

            return string.Join(",", Selections.Keys);
        }
        public virtual IEnumerable<int> GetContainersIds()
        {
            throw new NotImplementedException();
        }
        public virtual string GetContainersCsv()
        {
            throw new NotImplementedException();
        }
        public virtual string GetFilesCsv()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Delegates to the saved view. Like the two getters below, it assumes SavedView is set.
        /// </summary>
        public bool IsAoiAction()
        {
            return SavedView.IsAoiReport();
        }

        public AreaOfInterest GetAreaOfInterest()
        {
            return SavedView.Aoi;
        }

        public Location GetLocation()
        {
            return SavedView.StartLocation;
        }
    }

    /// <summary>
    /// Export variant that adds the file and container dictionaries and the column filter set by
    /// RealtimeExportActionDataFactory, and supplies the container and file accessors.
    /// </summary>
    public class RealtimeExportReportActionData : RealtimeReportActionData
    {
        internal RealtimeExportReportActionData() { }

        public IDictionary<int, string> Containers { get; set; }
        public IDictionary<int, string> Files { get; set; }

        public ActionColumnFilter ColumnFilter { get; set; }

        /// <summary>
        /// Returns an empty list rather than null when there are no containers, so callers can
        /// enumerate the result without a null check.
        /// </summary>
        public override IEnumerable<int> GetContainersIds()
        {
            if (Containers != null)
            {
                return Containers.Keys;
            }

            return new List<int>();
        }
        /// <summary>
        /// Same shape as GetSelectionCsv: container ids joined by commas, or an empty string when
        /// absent.
        /// </summary>
        public override string GetContainersCsv()
        {
            if (Containers == null)
            {
                return string.Empty;
            }

            return string.Join(",", Containers.Keys);
        }
        /// <summary>
        /// File ids joined by commas, e.g. keys 12 and 40 give "12,40", or an empty string when
        /// Files is null.
        /// </summary>
        public override string GetFilesCsv()
        {
            if (Files == null)
            {
                return string.Empty;
            }

            return string.Join(",", Files.Keys);
        }
    }
}
