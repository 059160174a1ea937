using System.Collections.Generic;
using System.Linq;
using CydeTec.Core;
using CydeTec.Model.Indexing;
using CydeTec.Model.Reporting;
using CydeTec.Model.Reporting.SavedViews;

namespace CydeTec.Model.Topology
{
    /// <summary>
    /// A report used to identify all dependencies for a target location.
    /// </summary>
    public class LocationReferenceReport
    {
        public LocationReferenceReport(Container location, IEnumerable<Index> indexes, IEnumerable<Index> parentIndexes,
            IEnumerable<AreaOfInterest> areaOfInterests = null, IEnumerable<SavedView> savedReportViews = null, 
            Dictionary<string,string> quarantineLocations = null)
        {
            // Only the location is required. The index lists may be null, which HasActiveIndex
            // does not handle.
            Guard.NotNull(() => location, location);

            // Id is copied from the container when the report is built and is not kept in step
            // with it afterwards.
            Id = location.Id;
            Location = location;
            Indexes = indexes;
            ParentIndexes = parentIndexes;
            SavedReportViews = savedReportViews;
            AreasOfInterest = areaOfInterests;
            QuarantineLocations = quarantineLocations;
        }

        /// <summary>
        /// Gets the resource id.
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// Gets the target location.
        /// </summary>
        public Container Location { get; private set; }

        /// <summary>
        /// Gets a list of defined indexes that are performed for the target location instance.
        /// </summary>
        public IEnumerable<Index> Indexes { get; private set; }

        /// <summary>
        /// Gets the indexes specifically associated with an location that has been imported.
        /// </summary>
        public IEnumerable<Index> ParentIndexes { get; private set; }

        /// <summary>
        /// Gets the defined areas of interests for the target location instance.
        /// </summary>
        public IEnumerable<AreaOfInterest> AreasOfInterest { get; private set; }

        /// <summary>
        /// Gets the defined reports for the target location instance.
        /// </summary>
        public IEnumerable<SavedView> SavedReportViews { get; private set; }

        /// <summary>
        /// The quarantine locations that refer to the target location; each one counts as a
        /// reference.
        /// </summary>
        public Dictionary<string, string> QuarantineLocations { get; private set;  }

        /// <summary>
        /// Gets whether there are any indexes that are tied to or indexed from this location.
        /// </summary>
        public bool HasActiveIndex
        {
            get
            {
                // Both Indexes and ParentIndexes must be non-null here, or this throws.
                if (Indexes.Any(i => i.IsActive()))
                    return true;

                // Active indexes on the location are checked first, then those of the parent it
                // was imported from.
                return ParentIndexes.Any(i => i.IsActive());
            }
        }

        /// <summary>
        /// Gets whether there are any dependencies found for this location.
        /// </summary>
        public bool HasReferences
        {
            get
            { 
                // ParentIndexes is not counted as a reference, but it is counted by
                // HasActiveIndex.
                if (Indexes != null && Indexes.Any())
                    return true;

                if (AreasOfInterest != null && AreasOfInterest.Any())
                    return true;

                if (SavedReportViews != null && SavedReportViews.Any())
                    return true;

                // Any single non-empty list is enough to count as referenced.
                return QuarantineLocations != null && QuarantineLocations.Any();
            }
        }
    }
}
