/*
 * Creates AreaOfInterest objects in three ways: from an id alone; from a name, description, flags
 * and optional locations; or from resource ids, which are turned into Location objects and passed
 * on to the second overload.
 */
using System.Collections.Generic;
using System.Linq;
using CydeTec.Core;
using CydeTec.Model.Topology;

namespace CydeTec.Model.Reporting
{
    public static class AoiBuilder
    {
        public static AreaOfInterest Build(int id)
        {
            id.ArgumentNotGreaterThanZero(nameof(id));
            return new AreaOfInterest
            {
                Id = id
            };
        }

        public static AreaOfInterest Build(int id, string name, string description = null, bool isSnapshot = false,
                                           bool hasReports = false, IEnumerable<Location> locations = null)
        {
            name.ArgumentNullOrEmpty(nameof(name));

            var aoi = new AreaOfInterest
            {
                Id = id,
                Name = name,
                Description = description,
                IsSnapshot = isSnapshot,
                HasReportViews = hasReports
            };

            if (locations != null)
            {
                // Locations are keyed by ResourceId, so two locations with the same ResourceId
                // make ToDictionary throw. When locations is null, Locations keeps whatever value
                // AreaOfInterest starts with.
                aoi.Locations = locations.ToDictionary(l => l.ResourceId, l => l);
            }

            return aoi;
        }

        public static AreaOfInterest Build(int id, string name, string description, bool isSnapshot, bool hasReports,
                                           IEnumerable<int> resourceIds)
        {
            resourceIds.ArgumentNullOrEmpty(nameof(resourceIds));

            // Select is deferred, so BuildLocation runs for each id only when ToDictionary in the
            // delegated Build walks the sequence.
            var locations = resourceIds.Select(rid => LocationBuilder.BuildLocation(rid));

            return Build(id, name, description, isSnapshot, hasReports, locations);
        }
    }
}
