/*
 * Shared base for action notifications. The constructor checks the action context, stores it and
 * resolves the action type name once. The overrides then read the task's creator and editor, the
 * work item id and the task id from that context.
 */
using System.Collections.Generic;
using System.Linq;
using CydeTec.Core;
using CydeTec.Core.StringUtils;
using CydeTec.Model.Actions;
using CydeTec.Model.Notifications;

namespace CydeTec.Model.Events
{
    public abstract class BaseActionEvent : NotificationEvent
    {
        protected readonly IActionContext ActionContext;
        protected readonly string ActionType;

        public BaseActionEvent(object sender, IActionContext actionContext) : base(sender)
        {
            Guard.NotNull(() => actionContext, actionContext);
            ActionContext = actionContext;
            // The name is captured once as a string, so later changes to the configuration do not
            // alter this event's subject or message.
            ActionType = ActionContext.ActionData.Configuration.GetActionTypeName();
        }

        public override string GetEmailSubject()
        {
            return $"Action {ActionType}";
        }
        public override IEnumerable<string> GetUsers()
        {
            // Distinct uses default case-sensitive string equality, so when one user both created
            // and edited the task only one entry remains.
            return new List<string>
            {
                ActionContext.ActionData.Task.CreatedBy,
                ActionContext.ActionData.Task.EditedBy
            }.Distinct().ToList();
        }

        public override int GetWorkItemId()
        {
            return ActionContext.WorkItemId;
        }

        public override long? GetTaskId()
        {
            return ActionContext.ActionData.Task.ID;
        }
    }
}
