using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using CydeTec.Core;
using CydeTec.Model.Reporting.SavedViews;
using CydeTec.Model.Scheduling;
using CydeTec.Model.Topology;

namespace CydeTec.Model.Reporting
{
    /// <summary>
    /// A object that represents the area of interest
    /// </summary>
    public class AreaOfInterest : BaseSchedulerWorkItem
    {
        /// <summary>
        /// Internal so callers outside the assembly cannot build one; the constructor starts
        /// Locations as an empty dictionary, so the totals below read 0 until locations are added.
        /// </summary>
        internal AreaOfInterest()
        {
            Locations = new Dictionary<int, Location>();
        }

        /// <summary>
        /// Gets area of interest id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets area of interest name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets area of interest description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// gets total files
        /// </summary>
        public int TotalFiles
        {
            get
            {
                // Sums the per-location file counts on every read and returns 0 when Locations has
                // been set to null. Example: locations with 10 and 5 files give 15.
                return Locations != null ? Locations.Values.Sum(l => l.TotalFiles) : 0;
            }
        }

        /// <summary>
        /// gets total folders
        /// </summary>
        public int TotalFolders
        {
            get
            {
                // Recomputed on each read like TotalFiles; a null Locations yields 0, not an
                // exception.
                return Locations != null ? Locations.Values.Sum(l => l.TotalFolders) : 0;
            }
        }

        /// <summary>
        /// gets total file size
        /// </summary>
        public long TotalSize
        {
            get
            {
                // Summed as long because sizes across many locations can exceed the int range.
                return Locations != null ? Locations.Values.Sum(l => l.TotalSize) : 0;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the aoi is a result of a snapshot operation.
        /// </summary>
        public bool IsSnapshot { get; set; }

        /// <summary>
        /// gets the count of locations
        /// </summary>
        public int NumberOfLocations
        {
            get
            {
                // Guards against Locations being set to null after construction.
                return Locations == null ? 0 : Locations.Count;
            }
        }

        /// <summary>
        /// Gets the locations
        /// </summary>
        [XmlIgnore]
        public IDictionary<int, Location> Locations { get; set; }

        /// <summary>
        /// gets location ids
        /// </summary>
        [XmlIgnore]
        public IEnumerable<int> LocationIds
        {
            get
            {
                // Unlike the totals, this has no null check, so it throws when Locations has been
                // set to null.
                return Locations.Keys;
            }
        }

        /// <summary>
        /// Gets or sets tasks
        /// </summary>
        [XmlIgnore]
        public IEnumerable<TaskData> Tasks { get; set; }

        private bool _hasReportViews;

        /// <summary>
        /// Gets a value indicating whether has report views.
        /// </summary>
        public bool HasReportViews
        {
            // True when the flag was set explicitly or when any views are loaded, so the flag can
            // report views without loading them. Setting it to false does not hide views that are
            // loaded.
            get { return _hasReportViews || (ReportViews != null && ReportViews.Any()); }
            set { _hasReportViews = value; }
        }

        /// <summary>
        /// Gets report views
        /// </summary>
        [XmlIgnore]
        public IEnumerable<SavedView> ReportViews { get; set; }

        /// <summary>
        /// Overrides the default equals.
        /// </summary>
        /// <param name="obj">
        /// The obj.
        /// </param>
        /// <returns>
        /// The specified object is equal to the current object.
        /// </returns>
        public override bool Equals(object obj)
        {
            var other = obj as AreaOfInterest;

            // A non-AreaOfInterest object becomes null here and so compares unequal.
            return Equals(other);
        }

        /// <summary>
        /// Equalses the specified other.
        /// </summary>
        /// <param name="other">
        /// The other.
        /// </param>
        /// <returns>
        /// The specified object is equal to the current object.
        /// </returns>
        public bool Equals(AreaOfInterest other)
        {
            // Equality is by Id alone; names, locations and tasks are ignored. GetHashCode is not
            // overridden here, so hashed collections do not follow this rule.
            return other != null
                && Id == other.Id;
        }

        /// <summary>
        /// Gets the summary.
        /// </summary>
        /// <param name="taskType">
        /// Type of the task.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public override string GetSummary(TaskType taskType = TaskType.Uninitialized)
        {
            string summary;
            // Only the two duplicate-report task types get a specific summary; every other type,
            // including the default Uninitialized, falls to the generic text.
            switch (taskType)
            {
                case TaskType.DuplicateReport:
                    summary = $"Duplicate Data for {Name}";
                    break;
                case TaskType.DuplicateAndSimilarMatchReport:
                    summary = $"Duplicate & Similar Data for {Name}";
                    break;
                default:
                    summary = $"Unknown Action on {Name}";
                    break;
            }

            return summary;
        }

        /// <summary>
        /// returns the description for a given task type
        /// </summary>
        /// <param name="taskType">the type of the task</param>
        /// <returns>a full description for the given task type</returns>
        public override string GetFullDescription(TaskType taskType = TaskType.Uninitialized)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Gets the status based on type
        /// </summary>
        /// <param name="taskData">the task data</param>
        /// <returns>the status</returns>
        public override string GetStatus(TaskData taskData)
        {
            // Tasks must be set and hold a task with the same ID; otherwise First throws.
            return GetStatus(Tasks.First(t => t.ID == taskData.ID).Status);
        }

        /// <summary>
        /// Gets the active task.
        /// </summary>
        /// <returns>
        /// The active task.
        /// </returns>
        public override TaskData GetActiveTask()
        {
            return GetActiveTask(Tasks);
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        /// <param name="taskId">
        /// The task id.
        /// </param>
        /// <returns>
        /// The <see cref="TaskData"/>.
        /// </returns>
        public override TaskData GetTask(long taskId)
        {
            return GetTask(this.Tasks, taskId);
        }

        /// <summary>
        /// The add location.
        /// </summary>
        /// <param name="location">
        /// The location.
        /// </param>
        public void AddLocation(Location location)
        {
            // Keyed by ResourceId; adding a second location with the same ResourceId throws, and a
            // null Locations throws too.
            Locations.Add(location.ResourceId, location);
        }
    }
}
