/*
 * Flat transfer object holding what is needed to set up an action. That covers its type, saved
 * view, selections and filters, target location, migration, delete, markup and duplicate cleanup
 * options, work package link and column filter. Unlike in ReportActionConfiguration, the ids and
 * flags here are not nullable, so unset ones arrive as 0 or false.
 */
using CydeTec.Model.MetaData;
using CydeTec.Model.Reporting.SavedViews;
using CydeTec.Model.Topology.Dto;
using System.Collections.Generic;

namespace CydeTec.Model.Actions.Dto
{
    public class ActionDataDto
    {
        public ActionType ActionType { get; set; }

        public SavedView SavedView { get; set; }

        public string Annotation { get; set; }

        public string CurrentUser { get; set; }

        /// <summary>
        /// Selections, Filters, Containers and Files all map an integer id to a display text, the
        /// same shape as the Selections dictionary in ReportActionConfiguration.
        /// </summary>
        public IDictionary<int, string> Selections { get; set; }

        public IDictionary<int, string> Filters { get; set; }

        public bool HasData { get; set; }

        public IDictionary<int, string> Containers { get; set; }

        public IDictionary<int, string> Files { get; set; }

        public LocationDto TargetLocation { get; set; }

        public int MappingSetId { get; set; }

        public int TransformationSetId { get; set; }

        public int MigrateFieldId { get; set; }

        public bool MigrateUnclassified { get; set; }

        public QuarantineFiles QuarantineFiles { get; set; }

        public bool MoveWithRelativeHierarchy { get; set; }

        public bool KeepParentContainer { get; set; }

        public int MaxContainerDepth { get; set; }

        public OriginalFileAction OriginalFileAction { get; set; }

        public CleanUpContainerAction CleanupEmptyContainers { get; set; }

        public bool CreateShortcuts { get; set; }

        public IEnumerable<MetadataValue> MarkupValues { get; set; }

        public bool CopyPermissions { get; set; }

        public ExistingContainerPermissionAction ExistingContainerPermissionAction { get; set; }

        public bool IgnoreFilter { get; set; }

        public bool IsWorkPackageAction { get; set; }

        /// <summary>
        /// The only nullable id in this object.
        /// </summary>
        public int? WorkPackageId { get; set; }

        public ActionColumnFilterDto ColumnFilter { get; set; }

        public int DuplicationReportId { get; set; }

        public string DuplicationReportName { get; set; }
    }
}
