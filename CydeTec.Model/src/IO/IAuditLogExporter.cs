using CydeTec.Model.Scheduling;
using System.Collections.Generic;
using System.IO;

namespace CydeTec.Model.IO
{
    /// <summary>
    /// Writes the audit log of one task run to a stream in a single export format.
    /// </summary>
    public interface IAuditLogExporter
    {
        /// <summary>
        /// collection of tasks types that the exporter supports
        /// </summary>
        IEnumerable<TaskType> SupportedTypes { get; }

        ImportExportType ExportType { get; }

        /// <summary>
        /// The process history id selects which run of the work item to export.
        /// </summary>
        void WriteOutput(ISchedulerWorkItem workItem, int taskProcessHistoryId, Stream outputStream);
    }
}
