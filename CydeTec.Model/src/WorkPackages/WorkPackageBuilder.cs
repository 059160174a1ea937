using System;
using System.Collections.Generic;
using CydeTec.Core;
using CydeTec.Model.Reporting.SavedViews;

namespace CydeTec.Model.WorkPackages {
    /// <summary>
    /// Builds work packages and tasks. Each package type has its own required arguments.
    /// </summary>
    public static class WorkPackageBuilder {
        /// <summary>
        /// Builds a WorkPackage object. Each child type has unique requirements for what data is required during instantiation.
        /// </summary>
        /// <param name="type">The work package type.</param>
        /// <param name="id">The id.</param>
        /// <param name="title">The title.</param>
        /// <param name="description">The description.</param>
        /// <param name="owner">The name of the user that owns the work package.</param>
        /// <param name="isOwnerGroup">True if the owner is an user group instead of a user.</param>
        /// <param name="tasks">All WorkPackageTask objects associated with this work package question.</param>
        /// <param name="reportView">The associated report view for the work package.</param>
        /// <param name="fields">All fields being collected with this work package.</param>
        /// <exception cref="ArgumentNullException">Thrown if a required argument is null or empty.</exception>
        /// <exception cref="NotSupportedException">Thrown is the WorkPackageType is not supported.</exception>
        /// <returns>An instance of a child WorkPackage.</returns>
        public static WorkPackage BuildPackage(WorkPackageType type, string title, string description, string owner, ICollection<WorkPackageTask> tasks,
            int id = 0, bool isOwnerGroup = false, SavedView reportView = null, ICollection<MetaData.FieldDefinition> fields = null ) {
            // Every package needs at least one task, because CurrentTask reads the last one.
            Guard.ArgumentNullOrEmpty(tasks, "tasks");
            // MarkupReview is the only type this builder supports; every other type throws below.
            if (type == WorkPackageType.MarkupReview) {
                return BuildMarkupReviewPackage(id, title, description, owner, isOwnerGroup, tasks, reportView, fields);
            }

            throw new NotSupportedException(string.Format("The Work Package Type {0} is not supported.", type));
        }

        private static WorkPackage BuildMarkupReviewPackage(int id, string title, string description, string owner, bool isOwnerGroup, ICollection<WorkPackageTask> tasks, 
            SavedView reportView, ICollection<MetaData.FieldDefinition> fields) {
            // A markup review needs a report view, because GetDependencies reads its Id.
            Guard.ArgumentNull(reportView, "reportView");
            // Fields must be non-empty, because GetSummary and GetAssociatedFields enumerate them.
            Guard.ArgumentNullOrEmpty(fields, "fields");
            
            // Id is set after construction, so an id of 0 means the package has not been saved
            // yet.
            return new MarkupReviewWorkPackage(title, description, owner, isOwnerGroup, tasks) {
                Id = id,
                ReportView = reportView,
                Fields = fields
            };
        }

        /// <summary>
        /// Builds a work package task to assign.
        /// </summary>
        /// <param name="assignedOwner">The name of the user who was assigned the task.</param>
        /// <param name="id">The id.</param>
        /// <param name="status">The status of the assigned task.</param>
        /// <param name="dateCreated">The date the work package was created.</param>
        /// <param name="deadlineDate">The date the work package is expected to be completed.</param>
        /// <param name="dateCompleted">The date the work package was completed.</param>
        /// <param name="dateClosed">The date the work package was closed out.</param>
        /// <exception cref="ArgumentNullException">Thrown if a required argument is null or empty.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if any date argument is not a valid UTC date.</exception>
        /// <returns>A new WorkPackageTask instance.</returns>
        public static WorkPackageTask BuildTask(string assignedOwner, int id = 0, WorkPackageTaskStatus status = WorkPackageTaskStatus.Assigned,
            DateTime? dateCreated = null, DateTime? deadlineDate = null, DateTime? dateCompleted = null, DateTime? dateClosed = null) {
            // The deadline is checked only for new tasks, with id 0 or below, so loading saved
            // tasks that have passed their deadline still works.
            if (id <= 0 && deadlineDate.HasValue) {
                Guard.ArgumentNotInFuture(deadlineDate.Value, "deadlineDate", false);
            }
            // If no creation date is given, the current UTC time is used, so the task
            // constructor's UTC check passes.
            return new WorkPackageTask(assignedOwner, dateCreated.HasValue ? dateCreated.Value : DateTime.UtcNow) {
                Id = id,
                Status = status,
                DeadlineDate = deadlineDate, 
                DateCompleted = dateCompleted, 
                DateClosed = dateClosed
            };
        }
    }
}
