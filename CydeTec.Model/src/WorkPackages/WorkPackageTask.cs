using System;
using CydeTec.Core;

namespace CydeTec.Model.WorkPackages {
    /// <summary>
    /// One assignment of a work package to a user, tracked by status and dates.
    /// </summary>
    public class WorkPackageTask {
        public WorkPackageTask(string assignedUser, DateTime dateCreated) {
            // The assigned user must be non-empty, and the creation date must be a UTC DateTime.
            Guard.ArgumentNullOrEmpty(assignedUser, "assignedUser");
            Guard.ArgumentNotUtcDate(dateCreated, "dateCreated");

            AssignedUser = assignedUser;
            DateCreated = dateCreated;
        }

        /// <summary>
        /// Gets or sets the database row id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the status of the work package.
        /// </summary>
        public WorkPackageTaskStatus Status { get; set; }

        /// <summary>
        /// Gets or sets user who was assigned this work package.
        /// </summary>
        public string AssignedUser { get; set; }

        /// <summary>
        /// Gets or sets the date the work package was created.
        /// </summary>
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Gets or sets the date the work package is expected to be completed.
        /// </summary>
        public DateTime? DeadlineDate { get; set; }

        /// <summary>
        /// Gets or sets the date the work package was finished.
        /// </summary>
        public DateTime? DateCompleted { get; set; }

        /// <summary>
        /// Gets or sets the datethe work package was closed.
        /// </summary>
        public DateTime? DateClosed { get; set; }
    }
}
