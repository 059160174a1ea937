using CydeTec.Model.Topology;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CydeTec.Model.Services.Topology
{
    /// <summary>
    /// Maintains location references and controls which locations take part in retrieval. Each
    /// operation has a synchronous and a Task-returning form, and both should behave the same.
    /// Exclusion keeps data unless deleteData is true, while DeleteLocations removes the locations
    /// themselves.
    /// </summary>
    public interface ILocationReferenceService
    {
        /// <summary>
        /// Returns the latest LocationReferenceReports for multiple locations
        /// </summary>
        IEnumerable<LocationReferenceReport> GetLocationReferences(IEnumerable<int> locationIds);

        /// <summary>
        /// Returns the latest LocationReferenceReports for multiple locations asynchronously
        /// </summary>
        Task<IEnumerable<LocationReferenceReport>> GetLocationReferencesAsync(IEnumerable<int> locationIds);

        /// <summary>
        /// Includes a Location to the retrieval process.
        /// </summary>
        void IncludeLocation(int locationId);

        /// <summary>
        /// Includes a Location to the retrieval process asynchronously.
        /// </summary>
        Task IncludeLocationAsync(int locationId);

        /// <summary>
        /// Excludes multiple locations from the retrieval process.
        /// </summary>
        void ExcludeLocations(IEnumerable<int> locationIds, bool deleteData = false);

        /// <summary>
        /// Excludes multiple locations from the retrieval process asynchronously.
        /// </summary>
        Task ExcludeLocationsAsync(IEnumerable<int> locationIds, bool deleteData = false);

        /// <summary>
        /// Deletes multiple locations.
        /// </summary>
        void DeleteLocations(IEnumerable<int> locationIds);

        /// <summary>
        /// Deletes multiple locations asynchronously.
        /// </summary>
        Task DeleteLocationsAsync(IEnumerable<int> locationIds);
    }
}
