/*
 * Builds and validates markup actions, whose configuration carries a list of metadata field
 * values, from either a stored database row or an incoming request DTO. Rows that count as
 * skeletons skip all checks here and go to CreateSkeletonActionData. Other rows pass
 * VerifyExistingAction, then CreateConfiguration, which runs VerifyConfiguration and the markup
 * field checks, and become MarkupReportActionData. Request DTOs are checked by VerifyNewAction
 * before any configuration is assembled, and the result has id 0 and no task.
 */
using System.Collections.Generic;
using System.Linq;
using CydeTec.Core;
using AutoMapper;
using CydeTec.Model.Actions.Configurations;
using CydeTec.Model.Actions.Dto;
using CydeTec.Model.Data.DbModel;
using CydeTec.Model.Data.Reporting;
using CydeTec.Model.MetaData;
using CydeTec.Model.Scheduling;

namespace CydeTec.Model.Actions.ActionData
{
    /// <summary>
    /// Handles only ActionType.Markup, and every configuration it builds has its action type fixed
    /// to Markup rather than read from the row or DTO.
    /// </summary>
    public class MarkupActionDataFactory : ReportActionDataFactoryBase
    {
        private readonly ICollection<ActionType> _supportedActionTypes = new List<ActionType>
        {
            ActionType.Markup
        };

        public override IEnumerable<ActionType> SupportedActionTypes => _supportedActionTypes;

        /// <summary>
        /// Stored-row path. The skeleton check comes first because a skeleton row is returned
        /// without running any of the verification below.
        /// </summary>
        public override IActionData Create(DbActionData db)
        {
            if (IsSkeleton(db))
            {
                return CreateSkeletonActionData(db);
            }

            VerifyExistingAction(db);
            var configuration = CreateConfiguration(db);

            // Source location and area of interest come straight from the row, not from the saved
            // view.
            return new MarkupReportActionData(db.Id, configuration, db.Username, db.Task, db.HasData, db.Containers, db.Annotation) { Location = db.SourceLocation, Aoi = db.Aoi };
        }

        public override ActionConfiguration CreateConfiguration(DbActionData db)
        {
            VerifyConfiguration(db);

            var configuration = new MarkupReportActionConfiguration()
            {
                Id = db.ConfigurationId,
                Name = db.ConfigurationName,
                ActionType = ActionType.Markup,
                SavedViewConfiguration = db.SavedViewConfiguration,
                MarkupValues = db.MarkupValues,
                Selections = db.Selections
            };

            return configuration;
        }

        /// <summary>
        /// Request path. Validation runs first, and only then is the configuration assembled from
        /// the DTO and its saved view.
        /// </summary>
        public override IActionData Create(ActionDataDto dto)
        {
            VerifyNewAction(dto);

            var configuration = new MarkupReportActionConfiguration
                                {
                                    ActionType = ActionType.Markup,
                                    SavedViewConfiguration = dto.SavedView.Configuration,
                                    MarkupValues = dto.MarkupValues,
                                    Selections = dto.Selections,
                                    Filters = dto.Filters
                                };

            // New actions get id 0 and a null task. Location and area of interest are taken from
            // the saved view, and the work package id is kept in the creation context.
            var actionData = new MarkupReportActionData(
                id: 0,
                configuration: configuration,
                username: dto.CurrentUser,
                task: null,
                hasData: dto.HasData,
                containers: dto.Containers,
                annotation: dto.Annotation)
            {
                Location = dto.SavedView.StartLocation,
                Aoi = dto.SavedView.Aoi,
                CreationContext = new ActionCreationContext()
                {
                    WorkPackageId = dto.WorkPackageId
                }
            };

            return actionData;
        }

        /// <summary>
        /// Rejects a request unless it has at least one markup value, each on a markup-capable
        /// field with a valid value. When the request carries no data of its own, its selections
        /// must also suit the report type.
        /// </summary>
        private void VerifyNewAction(ActionDataDto dto)
        {
            VerifyCommon(dto);
            Guard.ArgumentNullOrEmpty(dto.MarkupValues, "markupValues");
            // The list is materialized so VerifyMarkupFields can run its own null-or-empty guard
            // and then walk every value.
            VerifyMarkupFields(dto.MarkupValues?.ToList());

            if (!dto.HasData)
            {
                Guard.ArgumentNullOrEmpty(dto.Selections, "selections");
                var reportDataType = dto.SavedView.Configuration.ReportType.DataType;

                // Markup is allowed on duplicate reports, unlike migrate and metadata updates, but
                // the saved view must then name a master strategy.
                if (reportDataType == ReportDataType.ExactDuplicates ||
                    reportDataType == ReportDataType.ContentDuplicates)
                {
                    Guard.ArgumentNull(dto.SavedView.Configuration.MasterStrategy, "masterStrategy");
                }

                // Example: IgnoreFilter true on an ExactDuplicates report throws here, while on a
                // Containers report it passes.
                if (reportDataType != ReportDataType.Containers && dto.IgnoreFilter)
                {
                    throw new System.ArgumentException("Report filter can only be ignored on Container Heat Reports", "ignoreFilter");
                }

                // On a Containers report the containers are the selections, so a non-empty
                // Containers dictionary is rejected; a null or empty one passes.
                if (reportDataType == ReportDataType.Containers && dto.Containers != null && dto.Containers.Any())
                {
                    throw new System.ArgumentException("Container selections are invalid for a Container report, they must be specified as selections", "containers");
                }
            }
        }

        /// <summary>
        /// Stored rows need only the common checks, plus non-empty selections when they carry no
        /// data. Markup fields are checked afterwards through VerifyConfiguration.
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
        /// Called by CreateConfiguration, so markup values are rechecked each time a stored
        /// configuration is built, including when CreateConfiguration is called on its own.
        /// </summary>
        protected override void VerifyConfiguration(DbActionData db)
        {
            base.VerifyConfiguration(db);
            VerifyMarkupFields(db.MarkupValues?.ToList());
        }

        /// <summary>
        /// Throws on the first offending value, either for a field not flagged for markup or for a
        /// value that its own IsValid rejects. The second message names both the value and the
        /// field.
        /// </summary>
        private void VerifyMarkupFields(ICollection<MetadataValue> markupValues)
        {
            Guard.ArgumentNullOrEmpty(markupValues, nameof(markupValues));

            foreach (var markupValue in markupValues)
            {
                if (!markupValue.Field.IsForMarkup)
                {
                    throw new System.ArgumentException("Field selected for markup does not support Markup actions.", nameof(markupValues));
                }

                if (!markupValue.IsValid())
                {
                    throw new System.ArgumentException($"Value '{markupValue.FieldValue}' is not valid for the field {markupValue.Field.Name}");
                }
            }
        }
    }

    public class MarkupReportActionData : ReportActionData
    {
        /// <summary>
        /// Keeps a typed reference for GetSummary. The `as` cast gives null for any other
        /// configuration type, and both factory paths pass a MarkupReportActionConfiguration.
        /// </summary>
        internal MarkupReportActionData(int id, ActionConfiguration configuration,
                                        string username, TaskData task, bool hasData,
                                        IDictionary<int, string> containers = null, string annotation = null)
            : base(id, configuration, username, task, hasData, containers, annotation: annotation)
        {
            InternalConfiguration = configuration as MarkupReportActionConfiguration;
        }

        private MarkupReportActionConfiguration InternalConfiguration { get; set; }

        public override ManagementReportEvent ManagementReportEvent { get { return ManagementReportEvent.MarkupAction; } }

        /// <summary>
        /// Example: two markup values give "Markup files with 2 field value(s) in ", followed by
        /// the UI-formatted source location and the selections summary.
        /// </summary>
        public override string GetSummary(TaskType taskType = TaskType.Uninitialized)
        {
            return $"Markup files with {InternalConfiguration.MarkupValues.Count()} field value(s) in " +
                   $"{GetSourceLocation(includeServerName: true, formatUriForUi: true)} {GetSelectionsSummary()}";
        }
    }
}
