/*
 * Exports the audit log of one cleanse-container-data task run as UTF-8 CSV. It reports that it
 * handles only the CleanseContainerDataAudit task type, in CSV form. WriteOutput first writes a
 * comment line describing the work item and a column header line. It then loads that run's log
 * entries from the task repository and writes and flushes one line per entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CydeTec.Core;
using CydeTec.Core.Auditing;
using CydeTec.Model.Data.Scheduling;
using CydeTec.Model.IO;
using CydeTec.Model.Scheduling;
using CydeTec.Model.Topology;

namespace CydeTec.IO.Topology
{
    public class CsvCleanseContainerDataAuditLogExporter : BaseCsvWriter, IAuditLogExporter
    {
        private readonly ITaskRepository _repository;

        public CsvCleanseContainerDataAuditLogExporter(ITaskRepository repository)
        {
            Guard.ArgumentNull(repository, nameof(repository));
            _repository = repository;
        }

        public IEnumerable<TaskType> SupportedTypes => new List<TaskType> { TaskType.CleanseContainerDataAudit };

        public ImportExportType ExportType => ImportExportType.Csv;

        public void WriteOutput(ISchedulerWorkItem workItem, int taskProcessHistoryId, Stream outputStream)
        {
            AddEncodingHeader(outputStream, Encoding.UTF8);

            var dummyHeaders = Encoding.UTF8.GetBytes(WriteHeadersRow(workItem));
            outputStream.Write(dummyHeaders, 0, dummyHeaders.Length);
            outputStream.Flush();

            var auditLog = _repository.GetProcessAuditLog<ContainerAuditLogEntry>(taskProcessHistoryId);

            var records = auditLog.Select(WriteDataRow);

            foreach (var record in records)
            {
                var recordBytes = Encoding.UTF8.GetBytes(record);
                outputStream.Write(recordBytes, 0, recordBytes.Length);
                outputStream.Flush();
            }
        }

        /// <summary>
        /// Returns two lines, each ended by AppendLine, so the caller adds no newline after it.
        /// </summary>
        private string WriteHeadersRow(ISchedulerWorkItem workItem)
        {
            var buffer = new StringBuilder();

            // The description is taken at container level, escaped, and then turned into a comment
            // line.
            buffer.AppendLine(FormatComment(Escape(workItem.GetFullDescription(TaskType.Container))));

            buffer.AppendLine(string.Join(Separator.ToString(), ExportHeader.CleanseContainerDataAuditLog.Keys));

            return buffer.ToString();
        }

        private static string WriteDataRow(AuditLogEntry<ContainerAuditLogEntry> entry)
        {
            var buffer = new StringBuilder();

            buffer.Append(Escape(entry.Data.Path));
            buffer.Append(Separator);

            buffer.Append(Escape(entry.Username));
            buffer.Append(Separator);

            // The timestamp is converted to local time and, unlike the two text columns, is not
            // escaped.
            buffer.Append(Format(entry.Timestamp.ToLocalTime()));

            buffer.Append(Environment.NewLine);

            return buffer.ToString();
        }
    }
}
