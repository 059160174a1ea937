/*
 * Declares the area-of-interest contract. It covers listing areas and fetching one by id, also
 * asynchronously or by task. It also covers saving one from a name, description and resource id
 * array, deleting, checking names, building duplication reports and handling location links.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CydeTec.Model.Reporting;

namespace CydeTec.Model.Services.Reporting
{
    public interface IAoiService
    {
        IEnumerable<AreaOfInterest> GetAreasOfInterest();
        AreaOfInterest GetAreaOfInterest(int id);
        Task<AreaOfInterest> GetAreaOfInterestAsync(int id);
        AreaOfInterest GetAreaOfInterestByTask(int taskId);
        /// <summary>
        /// Takes the id together with the other values and returns an int.
        /// </summary>
        int AddOrUpdateAreaOfInterest(int id, string name, string description, int[] resourceIds);
        void DeleteAreasOfInterest(IEnumerable<int> ids);
        bool CheckAoiNameExists(int aoiId, string name);
        /// <summary>
        /// Takes a long task id alongside the int area id and returns a long.
        /// </summary>
        long CreateDuplicationReport(int aoiId, long taskId, bool includeSimilarMatches);
        IEnumerable<AreaOfInterest> GetAreasOfInterestByLocation(int locationId);
        void RemoveAreaOfInterestLocationReferences(int locationId);
    }
}
