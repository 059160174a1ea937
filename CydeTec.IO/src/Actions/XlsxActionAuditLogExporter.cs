/*
 * Exports the audit log of one task run as an XLSX workbook. The constructor gives the base writer
 * the same column names that the CSV exporter uses. WriteOutput fetches the run's action audit
 * entries by process history id, turns each one into a row of cells with GetCells, and hands those
 * rows to the base class for writing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CydeTec.Core.Auditing;
using CydeTec.Model.Actions;
using CydeTec.Model.Data.Scheduling;
using CydeTec.Model.IO;
using CydeTec.Model.Scheduling;

namespace CydeTec.IO.Actions
{
    public class XlsxActionAuditLogExporter : BaseXlsxWriter, IAuditLogExporter
    {
        private readonly ITaskRepository _repository;

        public XlsxActionAuditLogExporter(ITaskRepository repo)
        {
            _repository = repo;
            // Headers is set here so the base writer has the column names before any WriteOutput
            // call.
            Headers = ExportHeader.ActionAuditLog;
        }

        public IEnumerable<TaskType> SupportedTypes
        {
            get
            {
                return new List<TaskType>
                {
                    TaskType.ActionPreview,
                    TaskType.ActionTransformation,
                    TaskType.ActionClassification
                };
            }
        }

        public ImportExportType ExportType
        {
            get { return ImportExportType.Xlsx; }
        }

        public void WriteOutput(ISchedulerWorkItem workItem, int taskProcessHistoryId, Stream outputStream)
        {
            var readOnlyAuditLogEnrires = _repository.GetProcessAuditLog<ActionAuditLogEntry>(taskProcessHistoryId);
            WriteOutput(readOnlyAuditLogEnrires.Select(GetCells), outputStream);
        }

        /// <summary>
        /// The cells are raw values rather than escaped strings, and they follow the same
        /// nine-column order as the CSV rows; the timestamp is converted to local time.
        /// </summary>
        private IEnumerable<object> GetCells(AuditLogEntry<ActionAuditLogEntry> entry)
        {
            return new List<object>
            {
                entry.Data.Operation,
                entry.Data.OriginalResource,
                entry.Data.CreatedFile,
                entry.Data.RetainedMasterFile,
                entry.Data.OriginalAction,
                entry.Data.ShortcutFile,
                entry.Data.Metadata,
                entry.Username,
                entry.Timestamp.ToLocalTime()
            };
        }
    }
}
