/*
 * Base class for actions driven by a saved report view. It holds the target location, mapping and
 * transformation sets, hierarchy, cleanup, quarantine and markup options, plus the user's
 * selections and filters. It maps Move onto Migrate and turns the selections into CSV or a short
 * description. It also gathers the field ids the action depends on from the saved view, the
 * migration field and the markup values, and caches them.
 */
using CydeTec.Model.Data.Reporting;
using CydeTec.Model.MetaData;
using CydeTec.Model.Reporting.SavedViews;
using CydeTec.Model.Topology;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CydeTec.Model.Actions.Configurations
{
    public abstract class ReportActionConfiguration : ActionConfiguration
    {
        /// <summary>
        /// Filled by the first GetAssociatedFields call that finds any field, and never cleared
        /// afterwards. Later changes to FieldId or MarkupValues are therefore not reflected. It
        /// holds only unique, positive ids.
        /// </summary>
        private ICollection<int> _associatedFields;

        public SavedViewConfiguration SavedViewConfiguration { get; set; }

        public Location TargetLocation { get; set; }

        public int? TransformationSetId { get; set; }
        public string TransformationSetName { get; set; }

        public int? MappingSetId { get; set; }
        public string MappingSetName { get; set; }

        public OriginalFileAction OriginalFileAction { get; set; }

        public bool? MoveWithFullHierarchy { get; set; }

        public bool? MoveWithRelativeHierarchy { get; set; }

        public bool? KeepParentContainer { get; set; }

        public int? MaxContainerDepth { get; set; }

        public int? FieldId { get; set; }

        public string FieldName { get; set; }

        public bool? MigrateUnclassifiedFiles { get; set; }

        public CleanUpContainerAction CleanupEmptyContainers { get; set; }

        public bool? CopyPermissions { get; set; }

        public ExistingContainerPermissionAction ExistingContainerPermissionAction { get; set; }

        public bool? CreateShortcuts { get; set; }

        public QuarantineFiles QuarantineFiles { get; set; }

        public IEnumerable<MetadataValue> MarkupValues { get; set; }

        /// <summary>
        /// A stored Move is reported as Migrate, so GetActionTypeName and every caller see one type
        /// for both.
        /// </summary>
        public override ActionType GetActionType()
        {
            if (ActionType == ActionType.Move)
                return ActionType.Migrate;

            return ActionType;
        }

        public override string GetActionTypeName()
        {
            var typeName = GetActionType().ToString();
            // A delete that quarantines files is named "Quarantine" rather than "Delete".
            if (GetActionType() == ActionType.Delete && QuarantineFiles == QuarantineFiles.Quarantine)
                typeName = "Quarantine";

            return typeName;
        }

        public IDictionary<int, string> Selections { get; set; }

        public string SelectionsCsv
        {
            get
            {
                if (Selections == null)
                    return string.Empty;

                // Only the keys are joined. For example, {3:"A", 7:"B"} gives "3,7".
                return string.Join(",", Selections.Keys);
            }
        }

        public MasterSelectionStrategy MasterStrategy
        {
            // Reads from SavedViewConfiguration, which must be set. GetReportType and
            // GetAssociatedFields have the same requirement.
            get { return SavedViewConfiguration.MasterStrategy; }
        }

        public IDictionary<int, string> Filters { get; set; }

        public string GetReportType()
        {
            // Calculated-field reports are named after their metadata field. For example, a field
            // called Owner gives "Owner field".
            return SavedViewConfiguration.ReportType.DataType == ReportDataType.CalculatedFields
                ? string.Format("{0} field", SavedViewConfiguration.MetadataField.Name)
                : SavedViewConfiguration.ReportType.Name;
        }

        /// <summary>
        /// Selections count as absent when the dictionary is empty or the first entry's label is
        /// null or empty. Selections itself must not be null.
        /// </summary>
        private bool IgnoreSelections()
        {
            if (!Selections.Any())
                return true;

            return string.IsNullOrEmpty(Selections.First().Value);
        }

        public string GetSelectionsDescription(bool truncateList = true)
        {
            // The labels are sorted before taking. With 12 selections and truncation on, take is
            // 10 and the result is "12 selections including <first 10 labels> ...". With
            // truncation off, take equals Count and the full list comes back.
            var take = truncateList ? 10 : Selections.Count;

            if (IgnoreSelections())
            {
                return string.Empty;
            }

            var asPartialString = string.Join(", ", Selections.Values.OrderBy(v => v).Take(take));

            return Selections.Count > take
                       ? string.Format("{0} selections including {1} ...", Selections.Count, asPartialString)
                       : asPartialString;
        }

        public IEnumerable<int> GetAssociatedFields()
        {
            if (_associatedFields != null)
            {
                return _associatedFields;
            }

            foreach (var fieldId in SavedViewConfiguration.GetAssociatedFields())
            {
                AddAssociatedField(fieldId);
            }

            if (FieldId.HasValue)
            {
                AddAssociatedField(FieldId.Value);
            }

            if (MarkupValues != null && MarkupValues.Any())
            {
                foreach (var markupValue in MarkupValues)
                {
                    AddAssociatedField(markupValue.Field.Id);
                }
            }

            // Returns null when the saved view yields no ids and neither FieldId nor MarkupValues
            // is set; the next call then computes again.
            return _associatedFields;
        }

        public virtual Uri GetDestinationLocation()
        {
            return null;
        }

        private void AddAssociatedField(int fieldId)
        {
            if (_associatedFields == null)
            {
                _associatedFields = new List<int>();
            }
            // Zero and negative ids are skipped and repeats are dropped. For example, adding 4, 0,
            // 4 leaves [4].
            if (fieldId > 0 && !_associatedFields.Contains(fieldId))
            {
                _associatedFields.Add(fieldId);
            }
        }
    }
}
