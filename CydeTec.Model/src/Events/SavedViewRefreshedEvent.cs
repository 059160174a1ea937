/*
 * Tells the people linked to a saved view that it has been refreshed. Recipients start as the
 * view's creator and last saver, then grow by each permitted reviewer. A reviewer marked as a
 * group is expanded to its members through the Windows group provider. The saved view's id is the
 * work item id and no task id is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CydeTec.Core.StringUtils;
using CydeTec.Model.Notifications;
using CydeTec.Model.Providers.Security;
using CydeTec.Model.Reporting.SavedViews;

namespace CydeTec.Model.Events
{
    public class SavedViewRefreshedEvent : NotificationEvent
    {
        private readonly SavedView _savedView;

        private readonly IWindowsGroupProvider _windowsGroupProvider;
                                        
        public SavedViewRefreshedEvent(object sender, SavedView savedView, IWindowsGroupProvider windowsGroupProvider) : base(sender)
        {
            _savedView = savedView;
            _windowsGroupProvider = windowsGroupProvider;
        }

        public override string GetMessage()
        {
            return $"Saved View '{_savedView.Name}' has been refreshed and is ready to view";
        }
        public override string GetEmailSubject()
        {
            return $"Saved View {_savedView.Name}";
        }
        public override NotificationMessageType GetMessageType()
        {
            return NotificationMessageType.Information;
        }

        public override IEnumerable<string> GetUsers()
        {
            var users = new[] { _savedView.CreatedBy, _savedView.LastSavedBy };

            if (_savedView.PermittedReviewers != null && _savedView.PermittedReviewers.Any())
            {
                // Each reviewer lookup runs as its own task; Result blocks until all finish and
                // rethrows any lookup failure wrapped in an AggregateException. The per-reviewer
                // arrays are flattened and unioned with the creator and saver.
                users = Task.WhenAll(_savedView.PermittedReviewers.Select(r =>
                {
                    if (r.IsGroup)
                    {
                        return
                            Task.Run(() =>
                            {
                                return _windowsGroupProvider.GetUsersForGroup(r.ReviewerName).ToArray();
                            });
                    }
                    return Task.Run(() => new[] {r.ReviewerName});
                })).Result.SelectMany(u => u).Union(users).ToArray();
            }
            

            // Union compares case-sensitively, so this Distinct merges names that differ only in
            // case and keeps the first seen. With reviewer "usera" and creator "UserA", only
            // "usera" remains, because reviewer names come first.
            return users.Distinct(StringComparer.InvariantCultureIgnoreCase);
        }

        public override NotificationType GetNotificationType()
        {
            return NotificationType.SavedViewRefreshed;
        }
        public override int GetWorkItemId()
        {
            return _savedView.Id;
        }
    }
}
