/*
 * Tells the user assigned to a work package's current task that the package has been refreshed.
 * The subject formats the package type from camel case and adds the title. The work package id is
 * the work item id and no task id is reported.
 */
using System.Collections.Generic;
using CydeTec.Core;
using CydeTec.Core.StringUtils;
using CydeTec.Model.Notifications;
using CydeTec.Model.WorkPackages;

namespace CydeTec.Model.Events
{
    public class WorkPackageRefreshedEvent : NotificationEvent
    {
        private readonly WorkPackage _workPackage;

        public WorkPackageRefreshedEvent(object sender, WorkPackage workPackage) : base(sender)
        {
            _workPackage = workPackage;

            Guard.NotNull(() => workPackage, workPackage);
        }

        public override string GetMessage()
        {
            return $"Work Package '{ _workPackage.Title }' has been refreshed and is ready to view";
        }

        public override string GetEmailSubject()
        {
            return $"{_workPackage.Type.FormatCamelCase()} Work Package {_workPackage.Title}";
        }

        public override NotificationMessageType GetMessageType()
        {
            return NotificationMessageType.Information;
        }

        public override IEnumerable<string> GetUsers()
        {
            // The list holds whatever AssignedUser is, including null or empty, since nothing
            // filters it.
            return new List<string>
            {
                _workPackage.CurrentTask.AssignedUser
            };
        }

        public override NotificationType GetNotificationType()
        {
            return NotificationType.WorkPackageRefreshed;
        }
        public override int GetWorkItemId()
        {
            return _workPackage.Id;
        }
    }
}
