using System.Collections.Generic;
using CydeTec.Model.Indexing;
using CydeTec.Model.SystemInfo;

namespace CydeTec.Model.Data.Indexing
{
    /// <summary>
    /// Methods with optional arguments treat null as "no filter" or "no change". Task ids are long,
    /// while index and location ids are int.
    /// </summary>
    public interface IIndexingRepository:IRepository
    {
        /// <summary>
        /// Retrieves a list of indexes with the given ids
        /// </summary>
        /// <param name="indexIds"></param>
        /// <param name="loadAllHistory">Flag to determine if we should load all of the history for the index</param>
        /// <returns></returns>
        IEnumerable<Index> GetIndexes(IEnumerable<int> indexIds = null, bool loadAllHistory = false);

        /// <summary>
        /// Convenience method used to retrieve all indexes located in the
        /// given location.
        /// </summary>
        /// <param name="locationId"></param>
        /// <returns></returns>
        IEnumerable<Index> GetIndexesByLocation(int locationId);

        /// <summary>
        /// Convenience method used to retrieve indexes for the whole tree
        /// containing the given location.
        /// </summary>
        /// <param name="locationId"></param>
        /// <returns></returns>
        IEnumerable<Index> GetParentIndexesByLocation(int locationId);

        /// <summary>
        /// Gets the index by the remote agent info
        /// </summary>
        /// <param name="remoteAgent"></param>
        /// <param name="remoteAgentResourceId"></param>
        /// <returns></returns>
        Index GetIndexByRemoteAgentResourceId(RemoteAgent remoteAgent, int remoteAgentResourceId);

        /// <summary>
        /// Gets index details for the given index id.
        /// </summary>
        /// <param name="id">The id of the index to retrieve</param>
        /// <returns></returns>
        Index GetIndex(int id);

        /// <summary>
        /// Gets index details by mapped task id
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns></returns>
        Index GetIndexByTask(long taskId);

        /// <summary>
        /// Validates that the given indexes can resolve the given start location with the
        /// filters they already have. If an index is null or no start location is supplied,
        /// then nothing is validated.
        /// </summary>
        /// <param name="indexId"></param>
        /// <param name="startLocationId"></param>
        /// <returns>True if validated, false if validation fails or if no validation is performed.</returns>
        bool ValidateIndexStartLocation(int indexId, long startLocationId);

        /// <summary>
        /// Inserts or updates the given index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        int AddOrUpdateIndex(Index index);

        /// <summary>
        /// Updates all indexes with the supplied ids with any non-null values
        /// 
        /// Indexes or propertyies not found will be ignored
        /// </summary>
        /// <param name="indexIds"></param>
        /// <param name="templateId"></param>
        /// <param name="credentialId"></param>
        /// <param name="principalIds"></param>
        void UpdateIndexes(IEnumerable<int> indexIds, int? templateId = null, int? credentialId = null, IEnumerable<int> principalIds = null);

        /// <summary>
        /// Deletes an existing index by id
        /// Note: This will also delete the location this index is associated with.
        /// Also will delete locations of anything that's containered within this index
        /// </summary>
        /// <param name="ids"></param>
        IEnumerable<int> DeleteIndexes(IEnumerable<int> ids);

        /// <summary>
        /// Associates a task with the given index id.
        /// If the association already exists, no action is taken.
        /// 
        /// This will not give an error if the tasks does not exist.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="taskId"></param>
        void AssociateTask(int id, long taskId);

        /// <summary>
        /// Removes the given index from the list of scheduled tasks and unschedules all tasks
        /// </summary>
        /// <param name="indexId"></param>
        void UnscheduleIndex(int indexId);

        /// <summary>
        /// Used after an export of a file that marks it as an official export
        /// </summary>
        /// <param name="indexId"></param>
        /// <param name="newMajorVersion"></param>
        /// <param name="newMinorVersion"></param>
        void RecordExport(int indexId, int newMajorVersion, int newMinorVersion);

        /// <summary>
        /// Used after an import of an index file.
        /// If the index was originally imported from the given remote agent,
        /// we will update the export version so that the source installation will
        /// know that we are correctly up to date.
        /// </summary>
        /// <param name="remoteAgent"></param>
        /// <param name="remoteAgentResourceId"></param>
        /// <param name="newMajorVersion"></param>
        /// <param name="newMinorVersion"></param>
        void RecordImport(RemoteAgent remoteAgent, int remoteAgentResourceId, int newMajorVersion, int newMinorVersion);
    }
}
