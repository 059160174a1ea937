using System;
using System.Collections.Generic;
using System.Linq;
using CydeTec.Core;
using CydeTec.Model.Data;

namespace CydeTec.Model.WorkPackages {
    /// <summary>
    /// Equality is by Id only, so any two unsaved packages with Id 0 compare as equal.
    /// </summary>
    public abstract class WorkPackage : IProvideDependencies {
        private readonly ICollection<WorkPackageTask> _tasks;

        public abstract WorkPackageType Type { get; }

        /// <summary>
        /// Gets whether or not this work package requires a report in order to perform digital
        /// based record keeping.  
        /// 
        /// If true, the work package will leverage a View created from the ActiveView report editor. 
        /// If false, module-specific code will dictate working with digital records.
        /// </summary>
        public abstract bool IsReportBasedWorkPackage { get; }

        public abstract string GetSummary();
        public abstract Dependencies GetDependencies();

        /// <summary>
        /// Title, description and owner must be non-empty. A null task collection becomes an empty
        /// list.
        /// </summary>
        protected WorkPackage(string title, string description, string owner, bool isReviewerGroup, ICollection<WorkPackageTask> tasks = null) {
            Guard.NotNullOrEmpty(() => title, title);
            Guard.NotNullOrEmpty(() => description, description);
            Guard.NotNullOrEmpty(() => owner, owner);
            
            Title = title;
            Description = description;
            Owner = owner;
            IsReviewerGroup = isReviewerGroup;
            // The caller's collection is stored as given, not copied, so later changes to it show
            // through CurrentTask.
            _tasks = tasks ?? new List<WorkPackageTask>();
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the name of the owner.
        /// </summary>
        public string Owner { get; set; }

        /// <summary>
        /// True when Owner names a user group rather than a single user.
        /// </summary>
        public bool IsReviewerGroup { get; set; }

        public string ReviewerName { get; set; }

        /// <summary>
        /// Gets the current task.
        /// </summary>
        public WorkPackageTask CurrentTask {
            // Throws when there are no tasks. The builder always supplies tasks, but the
            // constructor does not demand them.
            get { return _tasks.Last(); }
        }


        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj) {
            return Equals(obj as WorkPackage);
        }

        /// <summary>
        /// A null argument returns false. GetHashCode is not overridden, so equal packages can
        /// still produce different hash codes.
        /// </summary>
        public bool Equals(WorkPackage other) {
            return other != null && Id == other.Id;
        }

    }
}
