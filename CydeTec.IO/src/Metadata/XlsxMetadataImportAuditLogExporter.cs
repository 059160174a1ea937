/*
 * Writes the audit log of one metadata import task run as an XLSX sheet. It loads the run's
 * entries from the task repository by process history Id, turns each entry into one row of cells,
 * and passes the rows and the stream to the base writer. The exporter declares support only for
 * metadata import tasks and only for the XLSX format.
 */
using CydeTec.Core;
using CydeTec.Model.Data.Scheduling;
using CydeTec.Model.IO;
using CydeTec.Model.MetaData;
using CydeTec.Model.Scheduling;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CydeTec.IO.Metadata
{
    public class XlsxMetadataImportAuditLogExporter : BaseXlsxWriter
        , IAuditLogExporter
    {
        private readonly ITaskRepository _repository;

        public XlsxMetadataImportAuditLogExporter(ITaskRepository repository)
        {
            Guard.ArgumentNull(repository, "repository");
            _repository = repository;
            // The order of these column headers must match the cell order in GetCells.
            Headers = ExportHeader.MetadataImport;
        }

        public IEnumerable<TaskType> SupportedTypes
        {
            get { return new List<TaskType> { TaskType.MetadataImport }; }
        }

        public ImportExportType ExportType
        {
            get { return ImportExportType.Xlsx; }
        }

        public void WriteOutput(ISchedulerWorkItem workItem, int taskProcessHistoryId, Stream outputStream)
        {
            var auditLog = _repository.GetProcessAuditLog<MetadataImportAuditLogEntry>(taskProcessHistoryId);
            WriteOutput(auditLog.Select(GetCells), outputStream);
        }

        private IEnumerable<object> GetCells(Core.Auditing.AuditLogEntry<MetadataImportAuditLogEntry> entry)
        {
            // MUST MATCH ExportHeader.MetadataImport
            return new List<object>
            {
                entry.Data.OriginalFile,
                entry.Data.Metadata,
                entry.Username,
                entry.Timestamp.ToLocalTime(),
            };
        }
    }
}
