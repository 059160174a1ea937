/*
 * Notifies reviewers newly assigned to a saved view; the recipients are exactly the list the
 * caller passes in, and the message and subject name the view. The saved view's id is the work
 * item id and no task id is reported.
 */
using System.Collections.Generic;
using CydeTec.Core.StringUtils;
using CydeTec.Model.Notifications;
using CydeTec.Model.Reporting.SavedViews;

namespace CydeTec.Model.Events
{
    public class SavedViewReviewersChangedEvent : NotificationEvent
    {
        private readonly SavedView _savedView;

        private readonly IEnumerable<string> _reviewers;

        public SavedViewReviewersChangedEvent(object sender, SavedView savedView,
            IEnumerable<string> reviewers) : base(sender)
        {
            _savedView = savedView;
            _reviewers = reviewers;
        }

        public override string GetMessage(
            )
        {
            return $"You have been assigned as a reviewer for the Saved View '{_savedView.Name}'.";
        }

        public override string GetEmailSubject()
        {
            return $"Saved View '{_savedView.Name}'";
        }

        public override NotificationMessageType GetMessageType()
        {
            return NotificationMessageType.Information;
        }

        public override IEnumerable<string> GetUsers()
        {
            // Returned as given, with no deduplication or null check.
            return _reviewers;
        }

        public override NotificationType GetNotificationType()
        {
            return NotificationType.SavedViewReviewersChanged;
        }

        public override int GetWorkItemId()
        {
            return _savedView.Id;
        }
    }
}
