using System;
using System.Collections.Generic;
using System.Linq;
using CydeTec.Model.Actions.ActionData;
using CydeTec.Model.Data;
using CydeTec.Model.MetaData;
using CydeTec.Model.Reporting;
using CydeTec.Model.Reporting.SavedViews;
using FieldDefinition = CydeTec.Model.MetaData.FieldDefinition;

namespace CydeTec.Model.WorkPackages {
    /// <summary>
    /// This class is created to provide accessibility to the fields being collected with this recor-keeping
    /// work package.
    /// </summary>
    public class MarkupReviewWorkPackage : ReportBasedWorkPackage {
        /// <summary>
        /// For example, title "Q1" with fields A and B gives "Markup Review 'Q1' with fields: A,
        /// B".
        /// </summary>
        private const string SummaryTemplate = "Markup Review '{0}' with fields: {1}";
        /// <summary>
        /// These lists are filled once and then cached, so later changes to ReportView or Fields
        /// are not picked up.
        /// </summary>
        private ICollection<int> _associatedLocations;
        private ICollection<int> _associatedAois;
        private ICollection<int> _associatedFields;

        internal MarkupReviewWorkPackage(string title, string description, string owner, bool isReviewerGroup, ICollection<WorkPackageTask> tasks = null) :
            base(title, description, owner, isReviewerGroup, tasks) {}

        public override WorkPackageType Type {
            get { return WorkPackageType.MarkupReview; }
        }

        
        /// <summary>
        /// The fields that will be exported along with this package.
        /// </summary>
        public IEnumerable<FieldDefinition> Fields { get; set; }

        /// <summary>
        /// All actions associated with this work package, which are defined in the Detailed
        /// Export View document.
        /// </summary>
        public IEnumerable<IActionData> Actions { get; set; }

        public override string GetSummary () {
            // Fields must be set; a null Fields throws here.
            return string.Format(SummaryTemplate, Title, string.Join(", ", Fields.Select(f => f.Name)));
        }

        public override Dependencies GetDependencies() {
            // ReportView must be set, because its Id is read directly even though the helper
            // methods allow a null view.
            return new Dependencies {
                AssociatedLocations = GetAssociatedLocations(),
                AssociatedAois = GetAssociatedAois(),
                AssociatedFields = GetAssociatedFields(),
                AssociatedSavedView= ReportView.Id
            };
        }

        /// <summary>
        /// Gets all locations associated with this data set.
        /// </summary>
        private IEnumerable<int> GetAssociatedLocations() {
            // When there is no report view the result is null, not an empty list.
            if (_associatedLocations != null || ReportView == null)
                return _associatedLocations;

            // A report holds either a location or an area of interest, so exactly one of these two
            // lists gets filled.
            if (!ReportView.IsAoiReport()) {
                // The list stays null for AOI reports, so each later call re-checks and returns
                // null again.
                _associatedLocations = new List<int> { ReportView.StartLocation.ResourceId };
            }
            return _associatedLocations;
        }

        /// <summary>
        /// Gets all areas of interests associated with this data set.
        /// </summary>
        private IEnumerable<int> GetAssociatedAois() {
            if (_associatedAois != null || ReportView == null)
                return _associatedAois;
            if (ReportView.IsAoiReport()) {
                _associatedAois = new List<int> {ReportView.Aoi.Id};
            }
            return _associatedAois;
        }

        /// <summary>
        /// Gets all fields associated with this data set.
        /// </summary>
        private IEnumerable<int> GetAssociatedFields() {
            // Fields from the report view are added first, followed by the package's own fields;
            // duplicates are skipped.
            if (_associatedFields != null || ReportView == null)
                return _associatedFields;
            foreach (var fieldId in ReportView.GetAssociatedFields()) {
                AddAssociatedField(fieldId);
            }

            // Fields must not be null at this point, or this loop throws.
            foreach (var field in Fields)
            {
                AddAssociatedField(field.Id);
            }
            return _associatedFields;
        }

        private void AddAssociatedField(int fieldId) {
            // The list is created only when an id is offered, so it stays null when there are no
            // ids at all.
            if (_associatedFields == null)
            {
                _associatedFields = new List<int>();
            }

            // Ids of zero or below are ignored, and each id is kept only once, in the order first
            // seen.
            if (fieldId > 0 && !_associatedFields.Contains(fieldId))
            {
                _associatedFields.Add(fieldId);
            }
        }
    }
}
