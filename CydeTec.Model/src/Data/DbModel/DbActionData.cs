using System.Collections.Generic;
using CydeTec.Model.Actions;
using CydeTec.Model.MetaData;
using CydeTec.Model.Reporting;
using CydeTec.Model.Reporting.SavedViews;
using CydeTec.Model.Scheduling;
using CydeTec.Model.Topology;
using MetadataValue = CydeTec.Model.MetaData.MetadataValue;

namespace CydeTec.Model.Data.DbModel
{
    /// <summary>
    /// One flat record shared by all action kinds; each kind fills only its own fields, which is
    /// why most are nullable.
    /// </summary>
    public class DbActionData
    {
        public int Id { get; set; }
        public int ConfigurationId { get; set; }
        public string ConfigurationName { get; set; }
        public ActionType ActionType { get; set; }
        public string Username { get; set; }
        public string Annotation { get; set; }

        public TaskData Task { get; set; }

        public bool HasData { get; set; }

        //AnnotationActionData
        public AreaOfInterest Aoi { get; set; }

        //MoveActionData
        public Location SourceLocation { get; set; }

        public SavedViewConfiguration SavedViewConfiguration { get; set; }
        /// <summary>
        /// Keyed by id, with the path as the value.
        /// </summary>
        public IDictionary<int, string /*path*/> Selections { get; set; }
        public IDictionary<int, string /*path*/> Containers { get; set; }
        public IDictionary<int, string /*path*/> Files { get; set; }
        public Location TargetLocation { get; set; }

        //ExportActionData
        public int? FieldId { get; set; }

        public string FieldName { get; set; }

        //MigrateActionData
        public bool? MigrateUnclassified { get; set; }

        public bool? MoveWithRelativeHierarchy { get; set; }
        public bool? KeepParentContainer { get; set; }
        public int? MaxContainerDepth { get; set; }

        public OriginalFileAction OriginalFileAction { get; set; }
        public CleanUpContainerAction CleanupEmptyContainers { get; set; }
        public QuarantineFiles QuarantineFiles { get; set; }

        //MigrateClassificationActionData
        public int? MappingSetId { get; set; }

        public string MappingSetName { get; set; }
        public int? TransformationSetId { get; set; }
        public string TransformationSetName { get; set; }

        //MigrateIndexedActionData
        public ActionColumnFilter ColumnFilter { get; set; }

        public bool? CreateShortcuts { get; set; }
        public IEnumerable<MetadataValue> MarkupValues { get; set; }

        //MoveFilesActionData
        public bool? IgnoreFilter { get; set; }

        //MovePermissionsActionData
        public bool? CopyPermissions { get; set; }

        public ExistingContainerPermissionAction ExistingContainerPermissionAction { get; set; }

        //ReportActionData
        public int? DuplicationReportId { get; set; }

        public string DuplicationReportName { get; set; }

        public bool? IsWorkPackageAction { get; set; }
    }
}
