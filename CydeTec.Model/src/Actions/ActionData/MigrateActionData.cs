/*
 * Builds and validates migrate and move actions from a stored row or a request DTO. It keeps the
 * row's or DTO's own action type, so one factory and one configuration class serve both. Skeleton
 * rows are returned unchecked. Other rows pass VerifyExistingAction, then CreateConfiguration,
 * whose VerifyConfiguration insists on a target location. Request DTOs pass VerifyNewAction before
 * the configuration is built, because the builder dereferences the target location.
 * MigrateReportActionData then summarises the action and chooses its management report event from
 * the original-file handling, not from the action type.
 */
using System.Collections.Generic;
using System.Linq;
using CydeTec.Core;
using AutoMapper;
using CydeTec.Model.Actions.Configurations;
using CydeTec.Model.Actions.Dto;
using CydeTec.Model.Data.DbModel;
using CydeTec.Model.Data.Reporting;
using CydeTec.Model.Scheduling;
using CydeTec.Model.Topology;

namespace CydeTec.Model.Actions.ActionData
{
    public class MigrateActionDataFactory : ReportActionDataFactoryBase
    {
        /// <summary>
        /// Migrate and Move share this factory; the ActionType copied into the configuration is
        /// what tells them apart later.
        /// </summary>
        private readonly ICollection<ActionType> _supportedActionTypes = new List<ActionType>
        {
            ActionType.Migrate,
            ActionType.Move
        };

        public override IEnumerable<ActionType> SupportedActionTypes => _supportedActionTypes;

        /// <summary>
        /// Skeleton rows return before any verification; full rows are checked before their
        /// configuration is built.
        /// </summary>
        public override IActionData Create(DbActionData db)
        {
            if (IsSkeleton(db))
            {
                return CreateSkeletonActionData(db);
            }

            VerifyExistingAction(db);
            var configuration = CreateConfiguration(db);

            return new MigrateReportActionData(db.Id, configuration, db.Username, db.Task, db.HasData, db.Containers, db.Annotation) { Location = db.SourceLocation, Aoi = db.Aoi};
        }

        /// <summary>
        /// Copies the stored ids together with their names (field, mapping set and transformation
        /// set); the request path below sets only the ids.
        /// </summary>
        public override ActionConfiguration CreateConfiguration(DbActionData db)
        {
            VerifyConfiguration(db);
            
            var configuration = new MigrationReportActionConfiguration()
                {
                    Id = db.ConfigurationId,
                    Name = db.ConfigurationName,
                    ActionType = db.ActionType,
                    SavedViewConfiguration = db.SavedViewConfiguration,
                    Selections = db.Selections,
                    TargetLocation = db.TargetLocation,
                    FieldId = db.FieldId,
                    FieldName = db.FieldName,
                    MigrateUnclassifiedFiles = db.MigrateUnclassified,
                    MoveWithRelativeHierarchy = db.MoveWithRelativeHierarchy,
                    KeepParentContainer = db.KeepParentContainer,
                    MaxContainerDepth = db.MaxContainerDepth,
                    OriginalFileAction = db.OriginalFileAction,
                    CleanupEmptyContainers = db.CleanupEmptyContainers,
                    MappingSetId = db.MappingSetId,
                    MappingSetName = db.MappingSetName,
                    TransformationSetId = db.TransformationSetId,
                    TransformationSetName = db.TransformationSetName,
                    CopyPermissions = db.CopyPermissions,
                    ExistingContainerPermissionAction = db.ExistingContainerPermissionAction
                };

            return configuration;
        }

        public override IActionData Create(ActionDataDto dto)
        {
            VerifyNewAction(dto);

            // Only the target location's id is carried over, and the location is rebuilt from it
            // with the other two arguments null. VerifyNewAction has already rejected a null
            // TargetLocation, so the Id access is reached only after that check.
            var configuration = new MigrationReportActionConfiguration()
            {
                ActionType = dto.ActionType,
                SavedViewConfiguration = dto.SavedView.Configuration,
                Selections = dto.Selections,
                Filters = dto.Filters,
                TargetLocation = LocationBuilder.BuildLocation(dto.TargetLocation.Id, null, null),
                FieldId = dto.MigrateFieldId,
                MigrateUnclassifiedFiles = dto.MigrateUnclassified,
                MoveWithRelativeHierarchy = dto.MoveWithRelativeHierarchy,
                KeepParentContainer = dto.KeepParentContainer,
                MaxContainerDepth = dto.MaxContainerDepth,
                OriginalFileAction = dto.OriginalFileAction,
                CleanupEmptyContainers = dto.CleanupEmptyContainers,
                MappingSetId = dto.MappingSetId,
                TransformationSetId = dto.TransformationSetId,
                CopyPermissions = dto.CopyPermissions,
                ExistingContainerPermissionAction = dto.ExistingContainerPermissionAction
            };

            // New actions have id 0 and no task; location and area of interest come from the saved
            // view.
            var actionData = new MigrateReportActionData(
                id: 0,
                configuration: configuration,
                username: dto.CurrentUser,
                task: null,
                hasData: dto.HasData,
                containers: dto.Containers,
                annotation: dto.Annotation)
                {
                    Location = dto.SavedView.StartLocation,
                    Aoi = dto.SavedView.Aoi
                };
            
            return actionData;
        }

        /// <summary>
        /// Must run before Create reads dto.TargetLocation.Id. Besides the common checks, it
        /// requires a target location, a clean-up choice and an original-file action.
        /// </summary>
        private void VerifyNewAction(ActionDataDto dto)
        {
            VerifyCommon(dto);
            Guard.ArgumentNull(dto.TargetLocation, "targetLocation");
            Guard.ArgumentNull(dto.CleanupEmptyContainers, "cleanupEmptyContiners");
            Guard.ArgumentNull(dto.OriginalFileAction, "originalFileAction");

            if (!dto.HasData)
            {
                Guard.ArgumentNullOrEmpty(dto.Selections, "selections");
                var reportDataType = dto.SavedView.Configuration.ReportType.DataType;

                // Migrate and Move are refused outright on duplicate reports. For example, a Move
                // on a ContentDuplicates report throws "Move actions are not valid on Duplication
                // Reports".
                if (reportDataType == ReportDataType.ExactDuplicates ||
                    reportDataType == ReportDataType.ContentDuplicates)
                {
                    throw new System.ArgumentException($"{dto.ActionType} actions are not valid on Duplication Reports", "actionType");
                }
                
                // Same rules as the other report actions: ignoring the filter is allowed only on
                // Containers reports, and those reports take containers only as selections.
                if (reportDataType != ReportDataType.Containers && dto.IgnoreFilter)
                {
                    throw new System.ArgumentException("Report filter can only be ignored on Container Heat Reports", "ignoreFilter");
                }

                if (reportDataType == ReportDataType.Containers && dto.Containers != null && dto.Containers.Any())
                {
                    throw new System.ArgumentException("Container selections are invalid for a Container report, they must be specified as selections", "containers");
                }
            }
        }

        /// <summary>
        /// Stored rows need selections only when they carry no data; the target location is checked
        /// separately in VerifyConfiguration.
        /// </summary>
        private void VerifyExistingAction(DbActionData db)
        {
            VerifyCommon(db);

            if (!db.HasData)
            {
                Guard.ArgumentNullOrEmpty(db.Selections, "selections");
            }
        }

        /// <summary>
        /// Runs on every CreateConfiguration call, so a stored configuration without a target
        /// location cannot be rebuilt.
        /// </summary>
        protected override void VerifyConfiguration(DbActionData db)
        {
            base.VerifyConfiguration(db);
            Guard.ArgumentNull(db.TargetLocation, "targetLocation");
        }


    }

    public class MigrateReportActionData : ReportActionData
    {
        internal MigrateReportActionData(int id, ActionConfiguration configuration, 
            string username, TaskData task, bool hasData, 
            IDictionary<int, string> containers = null, string annotation = null)
            : base(id, configuration, username, task, hasData, containers, annotation: annotation) { }

        /// <summary>
        /// Example shape: "Move from &lt;source&gt; to '&lt;folder&gt;' &lt;selections&gt;". The
        /// verb comes from the configuration's action type, and the folder name from the formatted
        /// destination below.
        /// </summary>
        public override string GetSummary(TaskType taskType = TaskType.Uninitialized)
        {
            return $"{ReportActionConfiguration.GetActionType()} from {GetSourceLocation(includeServerName: true, formatUriForUi: true)} to " +
                   $"'{GetFolderName(GetDestinationLocation())}' {GetSelectionsSummary()}";
        }

        /// <summary>
        /// Replaces the base destination with the configuration's destination, formatted according
        /// to its URI type.
        /// </summary>
        protected override string GetDestinationLocation()
        {
            return FormatUriByType(ReportActionConfiguration.GetDestinationLocation());
        }

        /// <summary>
        /// Chosen from OriginalFileAction, not from ActionType. Remove reports MoveAction; any
        /// other value reports CopyAction, even on an action whose type is Move.
        /// </summary>
        public override ManagementReportEvent ManagementReportEvent
        {
            get
            {
                return ReportActionConfiguration.OriginalFileAction != OriginalFileAction.Remove
                    ? ManagementReportEvent.CopyAction
                    : ManagementReportEvent.MoveAction;
            }
        }
    }
}
