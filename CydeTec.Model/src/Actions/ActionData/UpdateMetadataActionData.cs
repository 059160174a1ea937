/*
 * Builds and validates update-metadata actions, whose configuration names a mapping set, from a
 * stored row or a request DTO. Skeleton rows are returned unchecked. Other rows pass
 * VerifyExistingAction and then CreateConfiguration, whose VerifyConfiguration demands a positive
 * mapping set id. Requests pass VerifyNewAction before their configuration is assembled, and
 * UpdateMetadataReportActionData supplies the summary and management report event.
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

namespace CydeTec.Model.Actions.ActionData
{
    public class UpdateMetadataActionDataFactory : ReportActionDataFactoryBase
    {
        private readonly ICollection<ActionType> _supportedActionTypes = new List<ActionType>
        {
            ActionType.UpdateMetadata
        };

        public override IEnumerable<ActionType> SupportedActionTypes => _supportedActionTypes;

        /// <summary>
        /// Skeleton rows return first and skip all verification; full rows are checked, then given
        /// a configuration.
        /// </summary>
        public override IActionData Create(DbActionData db)
        {
            if (IsSkeleton(db))
            {
                return CreateSkeletonActionData(db);
            }

            VerifyExistingAction(db);
            var configuration = CreateConfiguration(db);

            return new UpdateMetadataReportActionData(db.Id, configuration, db.Username, db.Task, db.HasData, db.Containers, db.Annotation) { Location = db.SourceLocation, Aoi = db.Aoi };
        }

        /// <summary>
        /// Stored rows keep their own action type and carry the mapping set name as well as its id;
        /// the request path sets the id only.
        /// </summary>
        public override ActionConfiguration CreateConfiguration(DbActionData db)
        {
            VerifyConfiguration(db);

            var configuration = new UpdateMetadataActionConfiguration()
            {
                Id = db.ConfigurationId,
                Name = db.ConfigurationName,
                ActionType = db.ActionType,
                SavedViewConfiguration = db.SavedViewConfiguration,
                Selections = db.Selections,
                MappingSetId = db.MappingSetId,
                MappingSetName = db.MappingSetName
            };

            return configuration;
        }

        public override IActionData Create(ActionDataDto dto)
        {
            VerifyNewAction(dto);

            var configuration = new UpdateMetadataActionConfiguration()
            {
                ActionType = dto.ActionType,
                SavedViewConfiguration = dto.SavedView.Configuration,
                MappingSetId = dto.MappingSetId,
                Selections = dto.Selections,
                Filters = dto.Filters
            };

            // New actions have id 0 and no task; location and area of interest come from the saved
            // view.
            var actionData = new UpdateMetadataReportActionData(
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
        /// Runs on every CreateConfiguration call. Example: a MappingSetId of null, 0 or -3 throws,
        /// while 12 passes.
        /// </summary>
        protected override void VerifyConfiguration(DbActionData db)
        {
            base.VerifyConfiguration(db);

            if (!db.MappingSetId.HasValue || db.MappingSetId.Value <= 0)
            {
                throw new System.ArgumentException("Mapping Set is required for Update Metadata actions", nameof(db.MappingSetId));
            }
        }

        /// <summary>
        /// Stored rows need selections only when HasData is false; the mapping set is checked later
        /// in VerifyConfiguration.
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
        /// Checks the mapping set id on new requests too. When the request has no data of its own,
        /// it also applies the report-type rules: selections must be non-empty, duplicate reports
        /// are refused, the filter may be ignored only on Containers reports, and those reports
        /// take containers only as selections.
        /// </summary>
        private void VerifyNewAction(ActionDataDto dto)
        {
            VerifyCommon(dto);
            Guard.ArgumentNotGreaterThanZero(dto.MappingSetId, "mappingSetId");

            if (!dto.HasData)
            {
                Guard.ArgumentNullOrEmpty(dto.Selections, "selections");
                var reportDataType = dto.SavedView.Configuration.ReportType.DataType;

                // Example: an UpdateMetadata request on an ExactDuplicates report throws
                // "UpdateMetadata actions are not valid on Duplication Reports".
                if (reportDataType == ReportDataType.ExactDuplicates ||
                    reportDataType == ReportDataType.ContentDuplicates)
                {
                    throw new System.ArgumentException($"{dto.ActionType} actions are not valid on Duplication Reports", "actionType");
                }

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
    }

    public class UpdateMetadataReportActionData : ReportActionData
    {
        internal UpdateMetadataReportActionData(int id, ActionConfiguration configuration,
                                        string username, TaskData task, bool hasData,
                                        IDictionary<int, string> containers = null, string annotation = null)
            : base(id, configuration, username, task, hasData, containers, annotation: annotation) { }

        public override ManagementReportEvent ManagementReportEvent { get { return ManagementReportEvent.UpdateMetadataAction; } }

        /// <summary>
        /// Example shape: "Update Metadata for &lt;source&gt; &lt;selections&gt;", where the source
        /// location is formatted for the UI and includes the server name.
        /// </summary>
        public override string GetSummary(TaskType taskType = TaskType.Uninitialized)
        {
            return $"Update Metadata for {GetSourceLocation(includeServerName: true, formatUriForUi: true)} {GetSelectionsSummary()}";
        }
    }
}
