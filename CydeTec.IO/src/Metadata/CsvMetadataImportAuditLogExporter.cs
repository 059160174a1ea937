/*
 * Exports the audit log of one metadata import run as a UTF-8 CSV stream. WriteOutput writes the
 * encoding header through the base writer, then a header block built from the work item, then one
 * line for each audit entry that the task repository returns for the given process history id.
 * Each entry becomes four fields in a fixed order. Each chunk is encoded and flushed to the stream
 * as soon as it is built. SupportedTypes and ExportType declare that this exporter handles
 * metadata import tasks and CSV output.
 */
namespace CydeTec.IO.Metadata
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using CydeTec.Core;
    using CydeTec.Core.Auditing;
    using CydeTec.Model;
    using CydeTec.Model.Data.Scheduling;
    using CydeTec.Model.IO;
    using CydeTec.Model.MetaData;
    using CydeTec.Model.Scheduling;

    public class CsvMetadataImportAuditLogExporter : BaseCsvWriter, IAuditLogExporter
    {
        private readonly ITaskRepository _repository;
        
        public CsvMetadataImportAuditLogExporter(ITaskRepository repository)
        {
            // WriteOutput uses the repository on every export, so it is checked here before it is
            // stored.
            Guard.ArgumentNull(repository, "repository");

            _repository = repository;
        }

        public IEnumerable<TaskType> SupportedTypes
        {
            get
            {
                // A new list is built on each read and holds only the metadata import type, so
                // callers never share one instance.
                return new List<TaskType>
                {
                    TaskType.MetadataImport
                };
            }
        }

        public ImportExportType ExportType
        {
            get
            {
                return ImportExportType.Csv;
            }
        }

        public void WriteOutput(ISchedulerWorkItem workItem, int taskProcessHistoryId, System.IO.Stream outputStream)
        {
            AddEncodingHeader(outputStream, Encoding.UTF8);

            var buffer = Encoding.UTF8.GetBytes(WriteHeadersRow(workItem));
            outputStream.Write(buffer, 0, buffer.Length);
            outputStream.Flush();

            var entries = _repository.GetProcessAuditLog<MetadataImportAuditLogEntry>(taskProcessHistoryId);
            // Select is lazy, so each entry is formatted only when the loop reaches it and is
            // written before the next one is built.
            foreach (var row in entries.Select(WriteDataRow))
            {
                buffer = Encoding.UTF8.GetBytes(row);
                outputStream.Write(buffer, 0, buffer.Length);
                outputStream.Flush();
            }
        }

        private static string WriteHeadersRow(ISchedulerWorkItem workItem)
        {
            var buffer = new StringBuilder();

            // The first line carries the work item's description, escaped and passed through
            // FormatComment. The second line holds the column names joined with commas.
            buffer.AppendLine(FormatComment(Escape(workItem.GetFullDescription(TaskType.Reporting))));
            buffer.AppendLine(string.Join(",", ExportHeader.MetadataImport.Keys));

            return buffer.ToString();
        }

        private static string WriteDataRow(AuditLogEntry<MetadataImportAuditLogEntry> entry)
        {
            var buffer = new StringBuilder();

            // Fields are matched to headers by position only. The original file, metadata, user
            // name and time must stay in the same order as the keys of
            // ExportHeader.MetadataImport, or the columns shift.
            buffer.Append(Escape(entry.Data.OriginalFile));
            buffer.Append(',');
            buffer.Append(Escape(entry.Data.Metadata));
            buffer.Append(',');
            buffer.Append(Escape(entry.Username));
            buffer.Append(',');
            // The timestamp is converted to the local time zone of the machine running the export
            // before it is formatted.
            buffer.Append(Format(entry.Timestamp.ToLocalTime()));
            buffer.Append(Environment.NewLine);

            return buffer.ToString();
        }
    }
}
