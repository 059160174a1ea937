using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AutoMapper;
using CydeTec.Core.StringUtils;
using CydeTec.Model.Actions.Configurations;
using CydeTec.Model.Data;
using CydeTec.Model.Reporting;
using CydeTec.Model.Reporting.SavedViews;
using CydeTec.Model.Scheduling;
using CydeTec.Model.Topology;

namespace CydeTec.Model.Actions.ActionData
{
    /// <summary>
    /// Base for actions built from a saved report; the configuration must be a
    /// ReportActionConfiguration or construction fails.
    /// </summary>
    public abstract class ReportActionData
        : ActionDataBase
        , IReportActionDataAdapter
    {
        /// <summary>
        /// Built lazily by GetAssociatedLocations and kept for later calls, so later changes to
        /// Location or Aoi are not reflected.
        /// </summary>
        private ICollection<int> _associatedLocations;
        /// <summary>
        /// Built lazily by GetAssociatedAois and kept for later calls, so later changes to Aoi are
        /// not reflected.
        /// </summary>
        private ICollection<int> _associatedAois;

        /// <summary>
        /// Initialises a new instance of the <see cref="ReportActionData"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="configuration">The configuration.</param>
        /// <param name="username">The username.</param>
        /// <param name="task">The task this action data will be assigned to.</param>
        /// <param name="containers">The containers involved in this action.</param>
        /// <param name="files">The files involved in this action.</param>
        /// <param name="hasData">if set to <c>true</c> for data included in report is the result of actions dialog.</param>
        /// <param name="annotation">Comment on setting made and its evaluation.</param>
        internal ReportActionData(
            int id, 
            ActionConfiguration configuration, 
            string username, 
            TaskData task, 
            bool hasData, 
            IDictionary<int, string> containers = null, 
            IDictionary<int, string> files = null,
            string annotation = null)
            : base(id, configuration, username, task, hasData, annotation)
        {
            // Checked after the base constructor has stored the configuration, so the typed
            // property below is never null.
            if (!(Configuration is ReportActionConfiguration))
            {
                throw new ArgumentException("Action Configuration must be a Report Action Configuration");
            }

            ReportActionConfiguration = Configuration as ReportActionConfiguration;
            Containers = containers;
            Files = files;
        }

        /// <summary>
        /// Gets the Report Action Configuration.
        /// </summary>
        protected ReportActionConfiguration ReportActionConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the AoI that will be involved in this action.
        /// </summary>
        /// <value>The AoI.</value>
        public AreaOfInterest Aoi { get; set; }

        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        /// <value>The location.</value>
        public Location Location { get; set; }

        /// <summary>
        /// Gets the containers.
        /// </summary>
        /// <value>The containers.</value>
        public IDictionary<int, string> Containers { get; private set; }

        /// <summary>
        /// Gets the files.
        /// </summary>
        /// <value>The files.</value>
        public IDictionary<int, string> Files { get; private set; }

        /// <summary>
        /// Gets the selection strategy.
        /// </summary>
        /// <value>The selection strategy.</value>
        public MasterSelectionStrategy MasterStrategy
        {
            get { return ReportActionConfiguration.MasterStrategy; }
        }

        /// <summary>
        /// Changes the location, clearing the existing AoI.
        /// </summary>
        /// <param name="locationId">The location identifier.</param>
        public void ChangeLocation(int locationId)
        {
            // Aoi is cleared first because the source methods prefer Aoi over Location when both
            // are set.
            Aoi = null;
            Location = new Location { ResourceId = locationId };
        }

        /// <summary>
        /// Gets the summary, used to populate breadcrumbs or humanised status message.
        /// </summary>
        /// <param name="taskType">Type of the task.</param>
        /// <returns>Shortened description</returns>
        public override string GetSummary(TaskType taskType = TaskType.Uninitialized)
        {
            // Example output: "Delete from 'Reports' (based on 3 selection(s) and 2 container(s)
            // on a File List report)".
            return string.Format("{0} from {1} {2}", 
                Configuration.GetActionTypeName(), 
                GetSourceLocation(true),
                GetSelectionsSummary());
        }

        /// <summary>
        /// Gets a full description, used for email notifications.
        /// </summary>
        /// <param name="taskType">Type of the task.</param>
        /// <returns></returns>
        public override string GetFullDescription(TaskType taskType = TaskType.Uninitialized)
        {
            var sb = new StringBuilder();
            sb.AppendFormat("Action: {0};", Configuration.GetActionTypeName().FormatCamelCase());
            // Not summarised or quoted, so the full path or URI appears in the email.
            sb.AppendFormat(" Source: {0};", GetSourceLocation(false, false));

            var dest = GetDestinationLocation();
            // Destinations are optional; actions such as Delete return null and the Destination
            // part is left out.
            if (!string.IsNullOrEmpty(dest))
            {
                sb.AppendFormat(" Destination: {0};", dest);
            }

            sb.AppendFormat(" Action Options: {0};", GetOptionsSummary());
            sb.AppendFormat(" Annotation: {0};", Annotation);
            sb.AppendFormat(" Report Name: {0};", ReportActionConfiguration.SavedViewConfiguration.GetReportName());
            sb.AppendFormat(" Report Filter: {0};", ReportActionConfiguration.SavedViewConfiguration.GetDescription());
            sb.AppendFormat(" Report Selections: {0};", ReportActionConfiguration.GetSelectionsDescription());
            // The container part is left out when there are no containers or the collection is
            // null.
            if (!IgnoreContainers())
            {
                sb.AppendFormat(" Container Selections: {0};", GetContainersDescription());
            }

            return sb.ToString();
        }

        public string GetSelectionsSummary()
        {
            // When the data came from the actions dialog, the report selections are not described.
            if (HasData)
            {
                return "(selected files only)";
            }

            var type = ReportActionConfiguration.GetReportType();
            // Containers.Count is only read when IgnoreContainers has shown the collection is
            // non-empty.
            var containers = IgnoreContainers() ? string.Empty : string.Format(" and {0} container(s)", Containers.Count);
            return string.Format("(based on {0} selection(s){1} on a {2} report)", ReportActionConfiguration.Selections.Count, containers, type);
        }

        public string GetSelectionsDescription(bool truncateList = true)
        {
            return ReportActionConfiguration.GetSelectionsDescription(truncateList);
        }

        /// <summary>
        /// Gets the locations this action is destined to use as Source.
        /// </summary>
        /// <returns>
        /// Enumerable list of locations (or subpaths).
        /// </returns>
        public override IEnumerable<Location> GetSourceLocations()
        {
            // Aoi takes precedence; with no Aoi, the single Location is used.
            return Aoi != null
                ? Aoi.Locations.Values
                : new List<Location> { Location };
        }

        /// <summary>
        /// Gets the source location for this report action.
        /// </summary>
        /// <param name="summarize">if set to <c>true</c> truncate unless full path.</param>
        /// <param name="quote">if set to <c>true</c> quote around folder name.</param>
        /// <param name="includeServerName">if set to <c>true</c> name the server after the location, as in "'Finance' on fileserver".</param>
        /// <param name="formatUriForUi">if set to <c>true</c> the full form is shown unescaped (%20 as a space).</param>
        /// <returns></returns>
        protected string GetSourceLocation(bool summarize = true, bool quote = true, bool includeServerName = false, bool formatUriForUi = false)
        {
            // An AoI source is described by name only, whatever the summarize and quote flags say.
            if (Aoi != null)
            {
                return string.Format("'{0}' AoI", Aoi.Name);
            }

            // Location
            var uri = Location.Path;
            // Summarised form keeps only the last path segment; the full form uses the local path
            // for file URIs and the absolute URI otherwise.
            var name = summarize ? GetFolderName(uri.LocalPath) : (formatUriForUi ? Uri.UnescapeDataString(FormatUriByType(uri)) : FormatUriByType(uri));
            var location = quote ? string.Format("'{0}'", name) : name;
            return includeServerName && !string.IsNullOrEmpty(uri.Host) ? string.Format("{0} on {1}", location, uri.Host) : location;
        }

        protected string FormatUriByType(Uri uri)
        {
            if (uri.IsFile)
            {
                return uri.LocalPath;
            }

            return uri.AbsoluteUri;
        }

        /// <summary>
        /// Gets the target location for this report action.  Virtual as there 
        /// is no destination for things like Delete.
        /// </summary>
        /// <returns>Destination location, or null if there is none.</returns>
        protected virtual string GetDestinationLocation()
        {
            return null;
        }

        protected string GetFolderName(string location)
        {
            // NamePart may give null, which becomes an empty name rather than "null".
            return location.NamePart() ?? string.Empty;
        }

        public string GetReportName()
        {
            return ReportActionConfiguration.SavedViewConfiguration.GetReportName();
        }

        public string GetReportType()
        {
            return this.ReportActionConfiguration.GetReportType();
        }

        public override string GetOptionsSummary()
        {
            return ReportActionConfiguration.GetOptionsSummary();
        }

        public string GetContainersDescription()
        {
            if (IgnoreContainers())
            {
                return string.Empty;
            }

            // Names are sorted and only the first 10 are listed; e.g. 25 containers gives "25
            // containers including a, b, ... ...".
            var containers = string.Join(", ", Containers.Values.OrderBy(v => v).Take(10));
            if (Containers.Count <= 10)
            {
                return containers;
            }

            return string.Format("{0} containers including {1} ...",
                Containers.Count,
                containers);
        }

        private bool IgnoreContainers()
        {
            return Containers == null
                || !Containers.Any();
        }

        /// <summary>
        /// Gets 'IDs' and database tables involved in this action.
        /// </summary>
        /// <returns>
        /// The IDs and associated tables for this action.
        /// </returns>
        public override Dependencies GetDependencies()
        {
            return new Dependencies
            {
                AssociatedLocations = GetAssociatedLocations(),
                AssociatedAois = GetAssociatedAois(),
                AssociatedFields = GetAssociatedFields(),
                AssociatedSavedViewConfiguration = ReportActionConfiguration.SavedViewConfiguration.Id
            };
        }

        private IEnumerable<int> GetAssociatedLocations()
        {
            // Once built, the cached list is returned as is; a null result is rebuilt each call.
            if (_associatedLocations != null)
            {
                return _associatedLocations;
            }

            // Without an AoI the single Location must be set; its id comes first in the list.
            if (Aoi == null)
            {
                _associatedLocations = new List<int>
                {
                    Location.ResourceId
                };
            }

            // The target location, when set, is added after the source location id.
            var destination = ReportActionConfiguration.TargetLocation;
            if (destination != null)
            {
                if (_associatedLocations == null)
                {
                    _associatedLocations = new List<int>();    
                }
                _associatedLocations.Add(destination.ResourceId);
            }

            // Returns null when there is an AoI and no target location.
            return _associatedLocations;
        }

        private IEnumerable<int> GetAssociatedAois()
        {
            if (_associatedAois != null)
            {
                return _associatedAois;
            }

            // The action's own AoI id comes first in the list.
            if (Aoi != null)
            {
                _associatedAois = new List<int>
                {
                    Aoi.Id
                };
            }

            var master = ReportActionConfiguration.MasterStrategy;
            // Only an AreaOfInterest master strategy adds its AoI; the list may stay null
            // otherwise.
            if (master == null || master.Type != MasterSelectionStrategyType.AreaOfInterest)
            {
                return _associatedAois;
            }

            if (_associatedAois == null)
            {
                _associatedAois = new List<int>();
            }
            // The master AoI may equal the action's AoI, giving a duplicate id.
            _associatedAois.Add(master.Location.Id);

            return _associatedAois;
        }

        private IEnumerable<int> GetAssociatedFields()
        {
            return ReportActionConfiguration.GetAssociatedFields();
        }

        /// <summary>
        /// Gets the type of the action.
        /// </summary>
        /// <returns></returns>
        public ActionType GetActionType()
        {
            return Configuration.ActionType;
        }

        /// <summary>
        /// Gets the saved view.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="System.InvalidOperationException">Report Actions cannot provide a SavedView instance</exception>
        public SavedView GetSavedView()
        {
            // Report actions hold only a saved view configuration, never a SavedView, so callers
            // must use GetSavedViewConfiguration.
            throw new InvalidOperationException("Report Actions cannot provide a SavedView instance");
        }

        /// <summary>
        /// Gets the saved view configuration.
        /// </summary>
        /// <value>The saved view configuration.</value>
        public SavedViewConfiguration GetSavedViewConfiguration()
        {
            return ReportActionConfiguration.SavedViewConfiguration;
        }

        /// <summary>
        /// Gets the selection CSV.
        /// </summary>
        /// <returns></returns>
        public string GetSelectionCsv()
        {
            return ReportActionConfiguration.SelectionsCsv;
        }

        /// <summary>
        /// Gets the containers ids.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<int> GetContainersIds()
        {
            // An empty list is returned rather than null, so callers can enumerate safely.
            return Containers == null
                ? new List<int>()
                : Containers.Keys;
        }

        /// <summary>
        /// Gets the containers CSV.
        /// </summary>
        /// <returns></returns>
        public string GetContainersCsv()
        {
            return Containers == null
                ? string.Empty
                : string.Join(",", Containers.Keys);
        }

        /// <summary>
        /// Gets the files CSV.
        /// </summary>
        /// <returns></returns>
        public string GetFilesCsv()
        {
            return Files == null
                ? string.Empty
                : string.Join(",", Files.Keys);
        }

        public bool IsAoiAction()
        {
            // An AoI with a non-positive id does not count as an AoI action.
            return Aoi != null && Aoi.Id > 0;
        }

        /// <summary>
        /// Gets the area of interest.
        /// </summary>
        /// <returns></returns>
        public AreaOfInterest GetAreaOfInterest()
        {
            return Aoi;
        }

        /// <summary>
        /// Gets the location.
        /// </summary>
        /// <returns></returns>
        public Location GetLocation()
        {
            return Location;
        }
    }
}
