/*
 * Announces a newly created work package to the user assigned to its current task. The short
 * message names the title and owner. The long message becomes the email content through
 * GetNotification. For report-based packages it appends HTML detail giving where the results are
 * and when review is due. The location comes either from the view's Aoi name or from a connector
 * resolved through the service locator.
 */
using System.Collections.Generic;
using CydeTec.Core;
using CydeTec.Core.StringUtils;
using CydeTec.Model.Notifications;
using CydeTec.Model.Reporting.SavedViews;
using CydeTec.Model.Services.ConnectorFramework;
using CydeTec.Model.WorkPackages;

namespace CydeTec.Model.Events
{
    public class WorkPackageCreatedEvent : NotificationEvent
    {
        private readonly WorkPackage _workPackage;

        public WorkPackageCreatedEvent(object sender, WorkPackage workPackage) : base(sender)
        {
            Guard.NotNull(() => workPackage, workPackage);

            _workPackage = workPackage;
        }
        public override string GetMessage()
        {
            return $"A new Work Package '{ _workPackage.Title }' has been assigned to you by { _workPackage.Owner }";
        }

        public override string GetLongMessage()
        {
            // A period closes the short message, then the detail follows; for packages without
            // report detail the detail is empty, so the result is just the short message plus a
            // period.
            return $"{ GetMessage() }.{ GetAdditionalMessageDetail() }";
        }

        private string GetAdditionalMessageDetail()
        {
            var reportBasedWorkPackage = _workPackage as ReportBasedWorkPackage;
            if (reportBasedWorkPackage == null)
            {
                return string.Empty;
            }

            // A report-based package whose view has no configuration also gets no detail.
            if (reportBasedWorkPackage.ReportView.Configuration == null)
            {
                return string.Empty;
            }


            // Format "D" is the long date pattern of the current culture; a null deadline gives
            // the fixed wording "with no specified deadline" instead.
            return $"<br/><br/>Results in '{ GetReportLocation(reportBasedWorkPackage.ReportView) }' " +
                   $"should be reviewed { (reportBasedWorkPackage.CurrentTask.DeadlineDate != null ? $"by {_workPackage.CurrentTask.DeadlineDate.Value.ToString("D")}" : "with no specified deadline") }.";
        }

        private string GetReportLocation(SavedView reportView)
        {
            if (reportView.IsAoiReport())
            {
                return reportView.Aoi.Name;
            }
            // For views that are not Aoi reports, the start location's connector is fetched with
            // caching, and its path utilities turn the stored path string into a display path.
            return ServiceLocator.Current.GetService<IConnectorService>().GetConnector(reportView.StartLocation.ConnectorName, ConnectorCaching.UseCache).PathUtils.GetDisplay(reportView.StartLocation.PathString);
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
            return new List<string>
            {
                _workPackage.CurrentTask.AssignedUser
            };
        }
        public override NotificationType GetNotificationType()
        {
            return NotificationType.WorkPackageCreated;
        }
        public override int GetWorkItemId()
        {
            return _workPackage.Id;
        }

        public WorkPackage Workpackage
        {
            get { return _workPackage; }
        }
    }
}
