using System.Collections.Generic;
using CydeTec.Model.Indexing;
using CydeTec.Model.Scheduling;
using System.IO;
using System.Security.Permissions;
using CydeTec.Core.Permissions;
using CydeTec.Model.SystemInfo;

namespace CydeTec.Model.Services.Indexing
{
    /// <summary>
    /// Identifies an indexing os operations including data analysis, reporting etc.
    /// </summary>
    public interface IIndexingService
    {
        /// <summary>
        /// Returns the indexes with the given ids.
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="includeAllHistory"></param>
        /// <returns></returns>
        IEnumerable<Index> GetIndexes(IEnumerable<int> ids = null, bool includeAllHistory = false);

        /// <summary>
        /// Returns a list of indexes that apply to the given location.
        /// </summary>
        /// <param name="locationId"></param>
        /// <returns></returns>
        IEnumerable<Index> GetIndexesByLocation(int locationId);

        /// <summary>
        /// Returns a list of indexes that are the parent of the given location.
        /// </summary>
        /// <param name="locationId"></param>
        /// <returns></returns>
        IEnumerable<Index> GetParentIndexesByLocation(int locationId);

        /// <summary>
        /// Returns the index with the given id.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="retrieveSidForPrincipals"></param>
        /// <returns></returns>
        Index GetIndex(int id, bool retrieveSidForPrincipals = false);

        /// <summary>
        /// Fetches an index using a remote resource identifier.
        /// </summary>
        /// <param name="remoteAgent"></param>
        /// <param name="remoteResourceRid"></param>
        /// <returns></returns>
        Index GetIndexByRemoteAgentResourceId(RemoteAgent remoteAgent, int remoteResourceRid);

        /// <summary>
        /// Returns the details of the index created by the source task.
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns></returns>
        Index GetIndexByTask(long taskId);

        /// <summary>
        /// Ensures the provided location is a valid start location for the specified index.
        /// If index ID of 0 is provided, just ensures the location is not used by any index.
        /// </summary>
        /// <param name="indexId"></param>
        /// <param name="startLocationId"></param>
        /// <returns></returns>
        bool IsIndexStartLocationValid(int indexId, int startLocationId);

        /// <summary>
        /// Adds or updates the provided indexing definition.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        int AddOrUpdateIndex(Index index);

        /// <summary>
        /// Add or update the provided indexing without verifying the principals provided.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        int ImportIndex(Index index);

        /// <summary>
        /// Deletes the index definition with the given ids.
        /// </summary>
        /// <param name="ids"></param>
        void DeleteIndexes(IEnumerable<int> ids);

        /// <summary>
        /// Deletes the index definition of the specified container.
        /// </summary>
        /// <param name="rootId"></param>
        void DeleteIndexesByLocation(int rootId);

        /// <summary>
        /// Schedules the specified indexes to be run at the provided times.
        /// </summary>
        /// <param name="indexIds"></param>
        /// <param name="schedule"></param>
        void ScheduleIndexes(IEnumerable<int> indexIds, WorkItemSchedule schedule);

        /// <summary>
        /// Applies classification rules to the given index
        /// </summary>
        /// <param name="indexIds"></param>
        void ClassifyIndexes(IEnumerable<int> indexIds);

        /// <summary>
        /// Schedules an AN data import.
        /// </summary>
        /// <param name="username"></param>
        /// <param name="filename"></param>
        /// <param name="data"></param>
        void ScheduleIndexImport(string username, string filename, Stream data);

        /// <summary>
        /// Exports all the the given indexes.
        /// </summary>
        /// <param name="indexIds"></param>
        /// <param name="isFullExport"></param>
        /// <param name="userName"></param>
        void ScheduleIndexExports(IEnumerable<int> indexIds, bool isFullExport = false, string userName = null);

        /// <summary>
        /// Saves the index details after the export has been created, in order to keep track of incremental exports.
        /// </summary>
        /// <param name="indexId"></param>
        /// <param name="newMajorVersion"></param>
        /// <param name="newMinorVersion"></param>
        void RecordExport(int indexId, int newMajorVersion, int newMinorVersion);

        /// <summary>
        /// Saves a remote indexes details to allow tracking of incremental exports.
        /// </summary>
        /// <param name="remoteAgent"></param>
        /// <param name="remoteAgentResourceId"></param>
        /// <param name="newMajorVersion"></param>
        /// <param name="newMinorVersion"></param>
        void RecordImport(RemoteAgent remoteAgent, int remoteAgentResourceId, int newMajorVersion, int newMinorVersion);

        /// <summary>
        /// Retrieves the task associated with the given taskId.
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns></returns>
        TaskData GetIndexScheduledTask(long taskId);

        /// <summary>
        /// Removes the scheduled task from the provided task.
        /// </summary>
        /// <param name="indexId"></param>
        void UnscheduleIndex(int indexId);

        /// <summary>
        /// Performs a bulk update of the summary indicators of the index to the provided template.
        /// </summary>
        /// <param name="ids">The index IDs to apply the template to.</param>
        /// <param name="templateId"></param>
        void ApplyTemplate(IEnumerable<int> ids, int templateId);

        /// <summary>
        /// Performs a bulk update of the summary indicators of the index to the provided credentials.
        /// </summary>
        /// <param name="ids">The index IDs to apply the credentials to.</param>
        /// <param name="credentialId"></param>
        void ApplyCredentials(IEnumerable<int> ids, int credentialId);

        /// <summary>
        /// Performs a bulk update of the summary indicators of the index to the provided security principals.
        /// </summary>
        /// <param name="ids">The index IDs to apply the principals to.</param>
        /// <param name="principals">The IDs of the principals to apply.</param>
        void ApplySecurity(IEnumerable<int> ids, IEnumerable<int> principals);

        /// <summary>
        /// Verifies that an IndexAction can take place. 
        /// </summary>
        /// <param name="bulkAction">The bulk action associated with the indexes.</param>
        /// <param name="ids">The ids affected by the command.</param>
        /// <returns></returns>
        IndexActionStatusReport VerifyBulkIndexAction(IndexAction bulkAction, IEnumerable<int> ids);
    }
}
