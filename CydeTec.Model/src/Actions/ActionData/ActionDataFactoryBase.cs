using CydeTec.Core;
using CydeTec.Model.Actions.Configurations;
using CydeTec.Model.Actions.Dto;
using CydeTec.Model.Data.DbModel;
using CydeTec.Model.Data.Reporting;
using CydeTec.Model.Providers.Actions;
using CydeTec.Model.Topology;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CydeTec.Model.Actions.ActionData
{
    /// <summary>
    /// Base class for action data factory implementations.
    /// </summary>
    public abstract class ActionDataFactoryBase : IActionDataFactory
    {
        public abstract IEnumerable<ActionType> SupportedActionTypes { get; }

        public abstract IActionData Create(DbActionData db);
        public abstract ActionConfiguration CreateConfiguration(DbActionData db);
        public abstract IActionData Create(ActionDataDto dto);

        /// <summary>
        /// Helper method to detect a DbActionData which contains only minimal information.
        /// </summary>
        protected bool IsSkeleton(DbActionData db)
        {
            // A stored action with no area, no source location and no duplication report id is
            // treated as skeleton data.
            return db.Aoi == null && db.SourceLocation == null && !db.DuplicationReportId.HasValue;
        }

        /// <summary>
        /// Helper method to create a SkeletonActionData.
        /// </summary>
        protected IActionData CreateSkeletonActionData(DbActionData db)
        {
            // The checks run before building, so a skeleton still needs a positive id and action
            // type, a username and a task.
            Guard.ArgumentNotGreaterThanZero(db.Id, "id");
            Guard.ArgumentNotGreaterThanZero((int)db.ActionType, "actionType");
            Guard.ArgumentNullOrEmpty(db.Username, "username");
            Guard.ArgumentNull(db.Task, "task");

            var config = new SkeletonActionConfiguration() { ActionType = db.ActionType };

            // Skeleton data has no annotation, so null is passed.
            return new SkeletonActionData(db.Id, config, db.Username, db.Task, null);
        }

        /// <summary>
        /// Helper method to verify that the current factory will support the supplied action type.
        /// </summary>
        protected void VerifyActionType(ActionType actionType)
        {
            // Lets every factory reject action types it was not registered for, throwing
            // ArgumentException naming the type.
            if (!SupportedActionTypes.Contains(actionType))
            {
                throw new ArgumentException(string.Format("Action Type is unsupported: {0}", actionType), "actionType");
            }
        }
    }
}
