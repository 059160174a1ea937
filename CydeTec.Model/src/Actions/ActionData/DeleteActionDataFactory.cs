/*
 * Builds DeleteReportActionData, either rebuilding a stored action from its database row or
 * creating a new one from a client DTO. A stored row with no AOI, source location or duplication
 * report id comes back as skeleton data. Any other row is verified and given a
 * DeleteReportActionConfiguration. Both paths store container cleanup as None when shortcuts are
 * kept. Only quarantining deletes from a DTO carry a target location.
 */
using CydeTec.Core;
using CydeTec.Model.Actions.Configurations;
using CydeTec.Model.Actions.Dto;
using CydeTec.Model.Data.DbModel;
using CydeTec.Model.Data.Reporting;

using System;
using System.Collections.Generic;
using System.Linq;

namespace CydeTec.Model.Actions.ActionData
{
    public class DeleteActionDataFactory : ReportActionDataFactoryBase
    {
        private readonly ICollection<ActionType> _supportedActionTypes = new List<ActionType>
        {
            ActionType.Delete
        };
        
        public override IEnumerable<ActionType> SupportedActionTypes { get { return _supportedActionTypes; } }

        public override IActionData Create(DbActionData db)
        {
            if (IsSkeleton(db))
            {
                return CreateSkeletonActionData(db);
            }

            // An incomplete row fails in these guards before any object is built.
            VerifyExistingAction(db);

            var config = CreateConfiguration(db);
            
            return new DeleteReportActionData(db.Id, config, db.Username, db.Task, db.HasData, db.Containers, db.Annotation)
            {
                Location = db.SourceLocation,
                Aoi = db.Aoi
            };
        }

        public override ActionConfiguration CreateConfiguration(DbActionData db)
        {
            VerifyConfiguration(db);

            // When CreateShortcuts is true, cleanup is stored as None whatever the row holds.
            // MoveWithFullHierarchy is true exactly when QuarantineFiles is not None.
            var config = new DeleteReportActionConfiguration()
            {
                Id = db.ConfigurationId,
                Name = db.ConfigurationName,
                ActionType = db.ActionType,
                SavedViewConfiguration = db.SavedViewConfiguration,
                Selections = db.Selections,
                CreateShortcuts = db.CreateShortcuts,
                CleanupEmptyContainers = db.CreateShortcuts == true ? CleanUpContainerAction.None : db.CleanupEmptyContainers,
                QuarantineFiles = db.QuarantineFiles,
                // Move with hierarchy only applies when quarantining.
                MoveWithFullHierarchy = db.QuarantineFiles != QuarantineFiles.None,
                TargetLocation = db.TargetLocation,
            };

            // Mapping and transformation set ids and names are copied as stored.
            config.MappingSetId = db.MappingSetId;
            config.MappingSetName = db.MappingSetName;
            config.TransformationSetId = db.TransformationSetId;
            config.TransformationSetName = db.TransformationSetName;

            return config;
        }

        public override IActionData Create(ActionDataDto dto)
        {
            VerifyNewAction(dto);

            var config = new DeleteReportActionConfiguration
            {
                ActionType = dto.ActionType,
                SavedViewConfiguration = dto.SavedView.Configuration,
                Selections = dto.Selections,
                Filters = dto.Filters,
                CreateShortcuts = dto.CreateShortcuts,
                QuarantineFiles = dto.QuarantineFiles,
                CleanupEmptyContainers = dto.CreateShortcuts ? CleanUpContainerAction.None : dto.CleanupEmptyContainers,
            };

            // Target location, original file action and mapping and transformation sets are taken
            // from the DTO only for Quarantine. For any other QuarantineFiles value they keep the
            // configuration's defaults.
            if (dto.QuarantineFiles == QuarantineFiles.Quarantine)
            {
                config.TargetLocation = new Topology.Location { ResourceId = dto.TargetLocation.Id };
                config.OriginalFileAction = dto.OriginalFileAction;
                config.MappingSetId = dto.MappingSetId;
                config.TransformationSetId = dto.TransformationSetId;
            }

            // New actions get id 0 and no task; the saved view's start location and AOI become the
            // action's scope.
            return new DeleteReportActionData(0, config, dto.CurrentUser, null, dto.HasData, dto.Containers, dto.Annotation)
            {
                Location = dto.SavedView.StartLocation,
                Aoi = dto.SavedView.Aoi
            };
        }

        private void VerifyNewAction(ActionDataDto dto)
        {
            VerifyCommon(dto);

            // Actions that already carry data skip the selection, cleanup, quarantine and
            // report-type checks below.
            if (dto.HasData) { return; }

            Guard.ArgumentNullOrEmpty(dto.Selections, "selections");
            Guard.ArgumentNull(dto.CleanupEmptyContainers, "cleanupEmptyContainers");
            Guard.ArgumentNull(dto.QuarantineFiles, "quarantineFiles");

            ReportDataType dataType = dto.SavedView.Configuration.ReportType.DataType;

            // Duplicate report input should only contain surplus selection.
            if (dataType == ReportDataType.ExactDuplicates || dataType == ReportDataType.ContentDuplicates)
            {
                // For duplicate reports, any selection key other than 4 or 5 is rejected; for
                // example, keys {4,5} pass but {3,4} throws.
                if (dto.Selections.Keys.Any(k => k != 4 && k != 5))
                {
                    throw new ArgumentException("Duplicate report delete actions are only valid for surplus files.", "selections");
                }

                Guard.ArgumentNull(dto.SavedView.Configuration.MasterStrategy, "masterStrategy");
            }
            else if (dataType != ReportDataType.Containers && dto.IgnoreFilter)
            {
                // IgnoreFilter is checked only for non-duplicate reports, because duplicate
                // reports take the branch above.
                throw new ArgumentException("Report filter can only be ignored on Container Heat Reports", "ignoreFilter");
            }

            // Container reports must express containers through Selections, so a non-empty
            // Containers map is refused; a null or empty map passes.
            if (dataType == ReportDataType.Containers && dto.Containers != null && dto.Containers.Any())
            {
                throw new ArgumentException("Container selections are invalid for a Container report, they must be specified as selections", "containers");
            }
        }

        private void VerifyExistingAction(DbActionData db)
        {
            VerifyCommon(db);

            if (db.HasData) { return; }

            Guard.ArgumentNullOrEmpty(db.Selections, "selections");
        }
    }
}
