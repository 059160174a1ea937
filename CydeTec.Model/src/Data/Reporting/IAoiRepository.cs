using System.Collections.Generic;
using CydeTec.Model.Reporting;

namespace CydeTec.Model.Data.Reporting
{
    /// <summary>
    /// Task ids are int in GetAreaOfInterestByTask but long in AssociateTask. Deleting by location
    /// removes the links to that location.
    /// </summary>
    public interface IAoiRepository
    {
        /// <summary>
        /// Gets all areas of interest from the configuration database
        /// </summary>
        /// <returns></returns>
        IEnumerable<AreaOfInterest> GetAreasOfInterest();

        /// <summary>
        /// Gets all AOIs associated with the given location
        /// </summary>
        /// <param name="locationId"></param>
        /// <returns></returns>
        IEnumerable<AreaOfInterest> GetAreasOfInterestByLocation(int locationId);

        /// <summary>
        /// Gets a given area of interest by id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        AreaOfInterest GetAreaOfInterest(int id);

        /// <summary>
        /// Gets the AreaOfInterest associated with the given Task
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns></returns>
        AreaOfInterest GetAreaOfInterestByTask(int taskId);

        /// <summary>
        /// Inserts or updates the area of interest associated with the supplied
        /// area of interest.
        /// </summary>
        /// <param name="areaOfInterest"></param>
        /// <returns>The Id of the inserted / updated Area of Interest</returns>
        int AddOrUpdateAreaOfInterest(AreaOfInterest areaOfInterest);

        /// <summary>
        /// Removes the Areas of Interest with the given ids
        /// </summary>
        /// <param name="ids"></param>
        void DeleteAreasOfInterest(IEnumerable<int> ids);

        /// <summary>
        /// Deletes areas of interest that have the given location id
        /// </summary>
        /// <param name="locationId"></param>
        void DeleteAreaOfInterestLocationsByLocation(int locationId);

        /// <summary>
        /// Determines if the given Aoi name exists in the database already.
        /// </summary>
        /// <param name="aoiId"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        bool CheckAoiNameExists(int aoiId, string name);

        /// <summary>
        /// Associates the given AoI with the given task id
        /// </summary>
        /// <param name="aoiId"></param>
        /// <param name="taskId"></param>
        void AssociateTask(int aoiId, long taskId);
    }
}
