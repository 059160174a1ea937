/*
 * Reports a work package status change to the other party of the current task. The constructor
 * works out, once, who acted, who is told and the message type from the new status. The getters
 * only read those stored values, so later changes to the package do not alter the event.
 */
using System;
using System.Collections.Generic;
using CydeTec.Core;
using CydeTec.Core.StringUtils;
using CydeTec.Core.Utilities;
using CydeTec.Model.Notifications;
using CydeTec.Model.Scheduling;
using CydeTec.Model.WorkPackages;

namespace CydeTec.Model.Events
{
    public class WorkPackageStatusChangedEvent : NotificationEvent
    {
        private readonly WorkPackage _workPackage;
        private readonly WorkPackageTaskStatus _newTaskStatus;

        /// <summary>
        /// To display the task user in the notification message.
        /// </summary>
        private string _taskUser;

        /// <summary>
        /// The user who is to be sent the notification
        /// </summary>
        private string _userToNotify;

        private NotificationMessageType _messageType;

        public WorkPackageStatusChangedEvent(object sender, WorkPackage workPackage, WorkPackageTaskStatus newStatus) : base(sender)
        {
            Guard.NotNull(() => workPackage, workPackage);
            
            _workPackage = workPackage;
            _newTaskStatus = newStatus;

            // Must run after _workPackage and _newTaskStatus are assigned, since it reads both.
            UserToNotify();
        }

        public override string GetMessage()
        {
            return $"The status of Work Package '{_workPackage.Title}' has been updated to {_newTaskStatus.GetDescription()} by {_taskUser}";
        }
        public override string GetEmailSubject()
        {
            return $"{_workPackage.Type.FormatCamelCase()} Work Package {_workPackage.Title}";
        }

        public override NotificationMessageType GetMessageType()
        {
            return _messageType;
        }

        public override IEnumerable<string> GetUsers()
        {
            // A status not handled in UserToNotify leaves the recipient null, and an empty owner
            // or assignee also counts as none; both give an empty list.
            if (!string.IsNullOrEmpty(_userToNotify))
            {
                return new List<string>
                {
                    _userToNotify
                };
            }

            return new List<string>();
        }
        /// <summary>
        /// Active and Completed are acts of the assignee reported to the owner, while Approved and
        /// Rejected are the owner's decisions reported to the assignee. The message types are
        /// Information, Success, Success and Warning respectively.
        /// </summary>
        private void UserToNotify()
        {
            switch (_newTaskStatus)
            {
                case WorkPackageTaskStatus.Active:
                    _taskUser = this._workPackage.CurrentTask.AssignedUser;
                    _messageType = NotificationMessageType.Information;
                    this._userToNotify = this._workPackage.Owner;
                    break;

                case WorkPackageTaskStatus.Completed:
                    _taskUser = this._workPackage.CurrentTask.AssignedUser;
                    _messageType = NotificationMessageType.Success;
                    this._userToNotify = this._workPackage.Owner;
                    break;

                case WorkPackageTaskStatus.Approved:
                    _taskUser = this._workPackage.Owner;
                    _messageType = NotificationMessageType.Success;
                    this._userToNotify = this._workPackage.CurrentTask.AssignedUser;
                    break;

                case WorkPackageTaskStatus.Rejected:
                    _taskUser = this._workPackage.Owner;
                    _messageType = NotificationMessageType.Warning;
                    this._userToNotify = this._workPackage.CurrentTask.AssignedUser;
                    break;

                // Any other status sets nothing. The actor stays null, so the message ends with
                // "by ", the type keeps the enum's default value and no one is notified.
                default:

                    break;
            }
        }

        public override NotificationType GetNotificationType()
        {
            return NotificationType.WorkPackageStatusChanged;
        }

        public override int GetWorkItemId()
        {
            return _workPackage.Id;
        }
    }
}
