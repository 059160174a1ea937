/*
 * Exports the audit log of one task run as CSV text written directly to the caller's stream.
 * WriteOutput first calls the base AddEncodingHeader with UTF-8. It then writes a comment line
 * describing the work item and a line of column names. Next comes one line per action audit entry,
 * fetched from the task repository by process history id. Each row string is built by
 * WriteDataRow, encoded as UTF-8 and flushed before the next one is formatted, so output reaches
 * the stream row by row rather than all at the end.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CydeTec.Model.IO;
using CydeTec.Model.Actions;
using CydeTec.Core;
using CydeTec.Model.Data.Scheduling;
using CydeTec.Core.Auditing;
using CydeTec.Model.Scheduling;

namespace CydeTec.IO.Actions
{
    public class CsvActionAuditLogExporter : BaseCsvWriter, IAuditLogExporter
    {
        private readonly ITaskRepository _repository;

        public CsvActionAuditLogExporter(ITaskRepository repository)
        {
            Guard.ArgumentNull(repository, "repository");
            _repository = repository;
        }

        /// <summary>
        /// A fresh list is built on each read, so a caller changing the returned list does not
        /// affect later reads.
        /// </summary>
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
            get { return ImportExportType.Csv; }
        }

        public void WriteOutput(ISchedulerWorkItem workItem, int taskProcessHistoryId, Stream outputStream)
        {
            AddEncodingHeader(outputStream, Encoding.UTF8);
            // The header text is written before the loop so that the column names come ahead of
            // every data row.
            var headersRow = Encoding.UTF8.GetBytes(WriteHeadersRow(workItem));
            outputStream.Write(headersRow, 0, headersRow.Length);
            outputStream.Flush();

            // Select is lazy, so each entry is formatted only when the loop reaches it, and only
            // one formatted row and its bytes are held at a time.
            var readOnlyAuditLogEnrires = _repository.GetProcessAuditLog<ActionAuditLogEntry>(taskProcessHistoryId);
            foreach (var dataRow in readOnlyAuditLogEnrires.Select(WriteDataRow))
            {
                var dataRowBytes = Encoding.UTF8.GetBytes(dataRow);
                outputStream.Write(dataRowBytes, 0, dataRowBytes.Length);
                outputStream.Flush();
            }
        }

        private static string WriteHeadersRow(ISchedulerWorkItem workItem)
        {
            var sb = new StringBuilder();
            // The work item description is escaped and written as a comment line, which keeps it
            // apart from the column-name line that follows.
            sb.AppendLine(FormatComment(Escape(workItem.GetFullDescription(TaskType.Uninitialized))));
            sb.AppendLine(string.Join(",", ExportHeader.ActionAuditLog.Keys));
            return sb.ToString();
        }

        /// <summary>
        /// Builds one CSV line from an entry: the seven action fields, then the username, then the
        /// timestamp, separated by commas and ended with a newline. Keep this order in step with
        /// the column names in ExportHeader.ActionAuditLog, because only position ties each value
        /// to its header.
        /// </summary>
        private static string WriteDataRow(AuditLogEntry<ActionAuditLogEntry> entry)
        {
            var sb = new StringBuilder();

            sb.Append(Escape(entry.Data.Operation));
            sb.Append(',');
            sb.Append(Escape(entry.Data.OriginalResource));
            sb.Append(',');
            sb.Append(Escape(entry.Data.CreatedFile));
            sb.Append(',');
            sb.Append(Escape(entry.Data.RetainedMasterFile));
            sb.Append(',');
            sb.Append(Escape(entry.Data.OriginalAction));
            sb.Append(',');
            sb.Append(Escape(entry.Data.ShortcutFile));
            sb.Append(',');
            sb.Append(Escape(entry.Data.Metadata));
            sb.Append(',');
            sb.Append(Escape(entry.Username));
            sb.Append(',');
            // The timestamp is converted to local time before formatting, so the file shows the
            // exporting machine's clock.
            sb.Append(Format(entry.Timestamp.ToLocalTime()));
            sb.AppendLine();

            return sb.ToString();
        }
    }
}
