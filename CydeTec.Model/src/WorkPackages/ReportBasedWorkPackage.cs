using System.Collections.Generic;
using CydeTec.Model.Reporting.SavedViews;

namespace CydeTec.Model.WorkPackages {
    /// <summary>
    /// This work package leverages an existing report template to provide additional functionality to
    /// a particular work package.  It provides an additional virtual property to access the saved view
    /// that is turned into the underlying report.
    /// </summary>
    public abstract class ReportBasedWorkPackage : WorkPackage {
        /// <summary>
        /// Passes every argument straight to WorkPackage, which enforces the non-empty title,
        /// description and owner.
        /// </summary>
        protected ReportBasedWorkPackage(string title, string description, string owner, bool isReviewerGroup, 
            ICollection<WorkPackageTask> tasks = null) : base(title, description, owner, isReviewerGroup, tasks) {
        }

        /// <summary>
        /// Gets whether or not this work package depends on a report.  This property always returns true.
        /// </summary>
        public override bool IsReportBasedWorkPackage {
            // Always true, because these packages depend on ReportView to supply their data.
            get { return true; }
        }

        /// <summary>
        /// If a saved view is associated with a work package that dictates the underlying values reported
        /// for the fields provided for this work package.
        /// </summary>
        public SavedView ReportView { get; set; }
    }
}
