using CydeTec.ConnectorsFramework;
using CydeTec.Model.Actions;
using CydeTec.Model.Actions.ActionData;
using CydeTec.Model.Analysis;
using CydeTec.Model.Data;
using CydeTec.Model.Data.Reporting;
using CydeTec.Model.Scheduling;
using System.Collections.Generic;

namespace CydeTec.Model.Reporting.Data
{
    /// <summary>
    /// Contract for moving actions and their actioned files between the system database and the
    /// management reporting database, and for reading report data back out.
    /// </summary>
    public interface IReportingActionsRepository
    {
        /// <summary>
        /// Retrieves the definition of the provided action.
        /// </summary>
        /// <param name="actionId"></param>
        /// <returns></returns>
        IActionData GetAction(int actionId);

        /// <summary>
        /// Retrieves the definition of the provided action.
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns></returns>
        IActionData GetActionByTask(long taskId);

        /// <summary>
        /// Queries the DB for all the actions that have been configured by the user.
        /// </summary>
        /// <returns></returns>
        IEnumerable<IActionData> GetActions();

        /// <summary>
        /// Gets the actions that have been performed in the specified location.
        /// </summary>
        /// <param name="locationId"></param>
        /// <returns></returns>
        IEnumerable<IActionData> GetActionsByLocation(int locationId);

        /// <summary>
        /// Saves the action in the System DB and creates a virtual action in the Management reporting DB
        /// </summary>
        /// <param name="action"></param>
        /// <returns>The id of the saved action</returns>
        int SaveAction(IActionData action);

        /// <summary>
        /// Deletes the provided actions
        /// </summary>
        /// <param name="actionIds"></param>
        /// <param name="deleteAllData">When true, deletes any files associated with the action in the management reporting database</param>
        void DeleteActions(IEnumerable<int> actionIds, bool deleteAllData = false);

        /// <summary>
        /// Links the specified task to the action
        /// </summary>
        /// <param name="actionId"></param>
        /// <param name="taskId"></param>
        void AssociateActionTask(int actionId, long taskId);

        /// <summary>
        /// Performs a bulk copy of the specified actioned data to the management reporting database
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="actionDataEntities"></param>
        /// <param name="reportData">Any additional criteria supplied.</param>
        /// <param name="reportSelections">Any selections made in the UI by the user.</param>
        void AddActionFileBatch(long taskId, IEnumerable<ActionDataEntity> actionDataEntities, IReportData reportData, int[] reportSelections = null);

        /// <summary>
        /// Gets all the notifications for the specified task.
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="onlyDuplicates"></param>
        /// <returns></returns>
        IEnumerable<ActionQueueEntity> GetActionedFilesByTask(long taskId, bool onlyDuplicates = false);

        /// <summary>
        /// Gets the calculated field values for the selected files. Client is responsible for mapping values to the connecotor paths as needed.
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="pathUtilsProvider"></param>
        /// <param name="taskId"></param>
        /// <param name="calculatedFieldId">The calculated field to add, or -1 if the default fields should be added.</param>
        /// <param name="onlyDuplicates"></param>
        /// <returns></returns>
        IEnumerable<ActionDataEntity> GetActionedFilesBatch(IEnumerable<int> ids, System.Func<string, IPathUtils> pathUtilsProvider, long taskId, int calculatedFieldId = -1, bool onlyDuplicates = false);

        /// <summary>
        /// Processes a delete action for the given ids, recording the supplied user name against
        /// it.
        /// </summary>
        void ProcessDeleteAction(int[] ids, string actionUserName);

        /// <summary>
        /// Removes actioned data from the tables.
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="ids">Ids of archive data to remove. If null, removes all entries for specified task.</param>
        void RemoveEntriesForTask(long taskId, string ids = null);

        /// <summary>
        /// Performs a move of the specified actions.
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="keepOriginalFiles">Whether original files should be copied or deleted</param>
        void ProcessMigrateAction(int[] ids, bool keepOriginalFiles = false);

        /// <summary>
        /// Rolls back the specified action. Currently only supports announce actions
        /// </summary>
        /// <param name="rollbackIds"></param>
        void RollbackReportAction(IEnumerable<int> rollbackIds);

        /// <summary>
        /// Creates a copy of the message queue data to the management reporting database for the specified task
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="reportData">Any additional criteria supplied.</param>
        void CreateSnapshot(long taskId, IReportData reportData);

        /// <summary>
        /// Populates the remaining action properties from the file storage DB
        /// </summary>
        /// <param name="actionData"></param>
        void GetTotalActionedData(IActionData actionData);

        /// <summary>
        /// Returns a list of file metadata based on provided report data
        /// </summary>
        /// <param name="reportData"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        IEnumerable<AnalysedFile> GetReportFileList(IReportData reportData, IDataRequest request);

        /// <summary>
        /// Returns a list of container statistics based on provided report data
        /// </summary>
        /// <param name="reportData"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        IEnumerable<AggregatedContainer> GetReportContainerList(IReportData reportData, IDataRequest request);

        /// <summary>
        /// Returns a list of container statistics from an external report
        /// </summary>
        /// <param name="reportData"></param>
        /// <returns></returns>
        IEnumerable<AggregatedContainer> CreateExportContainers(IReportData reportData);

        /// <summary>
        /// Returns a data table containing the results of the provided report.
        /// </summary>
        /// <param name="reportData"></param>
        /// <returns></returns>
        ReportDataTable GetReportDataTable(IReportData reportData);

        /// <summary>
        /// Builds the cached data for the provided report asynchronously. The returned task
        /// completes when caching finishes.
        /// </summary>
        System.Threading.Tasks.Task CacheReportDataAsync(IReportData reportData);

        /// <summary>
        /// Creates a cache entry and triggers the cache creation. If the cache already exists, just returns the status.
        /// </summary>
        /// <param name="hash"></param>
        /// <returns></returns>
        ReportCacheStatus CreateCacheEntryOrGetCacheStatus(byte[] hash);
    }

}
