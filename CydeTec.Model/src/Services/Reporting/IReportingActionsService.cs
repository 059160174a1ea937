/*
 * Declares the reporting actions contract. It covers scheduling actions from action data, batching
 * resources into a task, rescheduling and looking actions up. It also covers writing exports into
 * streams the caller supplies, building report file, container and table data, and reading cache
 * status. Several reads come as a synchronous and Task-returning pair. Batching passes a long task
 * id: AddFilesToActionBatch returns it and ScheduleBatchAction takes it.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using CydeTec.Model.Actions;
using CydeTec.Model.Actions.ActionData;
using CydeTec.Model.Scheduling;
using CydeTec.Model.Analysis;
using CydeTec.Model.Data;
using CydeTec.Model.Reporting;
using CydeTec.Model.Reporting.ReportingActions;

namespace CydeTec.Model.Services.Reporting
{
    public interface IReportingActionsService
    {
        IEnumerable<long> ScheduleAction(IActionData actionData);

        /// <summary>
        /// existingTaskId is optional and defaults to -1. The long result has the same type that
        /// ScheduleBatchAction takes as its task id.
        /// </summary>
        long AddFilesToActionBatch(IActionData actionData, IEnumerable<ActionDataEntity> resources, long existingTaskId = -1);

        /// <summary>
        /// creationContext is optional and defaults to null.
        /// </summary>
        long ScheduleBatchAction(long taskId, IActionCreationContext creationContext = null);

        void Reschedule(int id, WorkItemSchedule schedule);

        Task RescheduleAsync(int id, WorkItemSchedule schedule);

        IEnumerable<IActionData> GetActions();

        Task<IEnumerable<IActionData>> GetActionsAsync();

        IActionData GetAction(int id);
        Task<IActionData> GetActionAsync(int id);

        IActionData GetActionByTask(long taskId);
        IEnumerable<IActionData> GetActionsByLocation(int locationId);
        void DeleteActionsByLocation(int locationId);

        /// <summary>
        /// The export methods write into the given stream and return nothing, so the stream stays
        /// with the caller afterwards.
        /// </summary>
        void CreateExport(IActionData actionData, Stream outputStream);
        void CreateDataTableExport(IActionData actionData, Stream outputStream);

        void CreateExportContainers(IActionData actionData, Stream outputStream);

        IEnumerable<AnalysedFile> GetReportFileList(IActionData actionData, IDataRequest request);

        IEnumerable<AggregatedContainer> GetReportContainerList(IActionData actionData, IDataRequest request);

        /// <summary>
        /// The separator is passed per call as a string.
        /// </summary>
        AnalysedFile GetFileMetadata(int fileId, string multiValueSeparator);

        Model.Reporting.ReportDataTable GetReportDataTable(IActionData actionData);

        Task CacheReportDataAsync(IActionData actionData);

        int GetMaxFileListLength();

        /// <summary>
        /// Cache status is looked up by a raw byte array, while GetHash returns a HashIdentifier
        /// built from action data.
        /// </summary>
        ReportCacheStatus GetReportCacheStatus(byte[] reportHashKey);

        HashIdentifier GetHash(IActionData actionData);

    }
}
