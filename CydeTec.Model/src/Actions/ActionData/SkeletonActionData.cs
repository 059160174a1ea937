/*
 * Holds a stored action known only by its id, configuration, user, task and annotation, and always
 * passes hasData false to the base. It gives a one-line summary and no management event. Requests
 * for a full description, options summary, dependencies or source locations throw
 * NotSupportedException, so callers must handle this type before asking for them.
 */
using System;
using System.Collections.Generic;
using CydeTec.Model.Actions.Configurations;
using CydeTec.Model.Data;
using CydeTec.Model.Data.Reporting;
using CydeTec.Model.Scheduling;
using CydeTec.Model.Topology;

namespace CydeTec.Model.Actions.ActionData
{
    public class SkeletonActionData : ActionDataBase
    {
        internal SkeletonActionData(int id, ActionConfiguration configuration, string username, 
                                    TaskData task, string annotation = null) 
            : base(id, configuration, username, task, false, annotation)
        {
        }

        /// <summary>
        /// Example: a Markup configuration gives "Markup Action by &lt;username&gt;".
        /// </summary>
        public override string GetSummary(TaskType taskType = TaskType.Uninitialized)
        {
            return $"{Configuration.ActionType} Action by {Username}";
        }

        public override string GetFullDescription(TaskType taskType = TaskType.Uninitialized)
        {
            throw new NotSupportedException("Skeleton Action Data does not support giving full description");
        }

        public override ManagementReportEvent ManagementReportEvent { get { return ManagementReportEvent.Uninitialized; } }

        public override string GetOptionsSummary()
        {
            throw new NotSupportedException("Skeleton Action Data does not support giving options summary");
        }

        public override Dependencies GetDependencies()
        {
            throw new NotSupportedException("Skeleton Action Data does not support providing dependencies");
        }

        public override IEnumerable<Location> GetSourceLocations()
        {
            throw new NotSupportedException("Skeleton Action Data does not support providing source locations");
        }
    }
}
