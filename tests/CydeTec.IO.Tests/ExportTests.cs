/*
 * Sends error logs, action audit logs and folder reports through the IO exporters into memory or
 * temporary files. CSV results are compared as exact text, and XLSX files are read back with the
 * import reader. CSV output starts with a UTF-8 byte order mark, quotes fields that hold commas or
 * quotes, doubles inner quotes, and shows UTC times as local time. Each exporter takes a callback
 * that builds the shown path from the connector name and the file or URI.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using CydeTec.Core.Auditing;
using CydeTec.IO.Actions;
using CydeTec.IO.Import;
using CydeTec.Model.Actions;
using CydeTec.Model.Analysis;
using CydeTec.Model.Data.Scheduling;
using CydeTec.Model.Scheduling;
using Moq;
using Xunit;

namespace CydeTec.IO.Tests
{
    public class ExportTests
    {
        private static readonly DateTime Utc = new DateTime(2020, 1, 31, 14, 5, 0, DateTimeKind.Utc);

        public ExportTests()
        {
            // Runs before every test so the shared IO setup exists before any exporter is built.
            IoSetup.EnsureInitialised();
        }

        private static IEnumerable<ErrorLogEntry> ErrorLog()
        {
            // The first message contains a comma and the second contains quotes, so each one
            // exercises a different CSV escaping rule.
            yield return new ErrorLogEntry("Access denied, code 5", null) { FileName = "/share/a.doc", ConnectorName = "FS1", UtcDate = Utc };
            yield return new ErrorLogEntry("File \"b.doc\" is locked", 7) { FileName = "/share/b.doc", ConnectorName = "FS1", UtcDate = Utc };
        }

        private static string Text(MemoryStream stream)
        {
            var bytes = stream.ToArray();
            // The first three bytes must be the UTF-8 preamble, and the rest is decoded as text.
            Assert.Equal(Encoding.UTF8.GetPreamble(), bytes.Take(3));
            return Encoding.UTF8.GetString(bytes, 3, bytes.Length - 3);
        }

        [Fact]
        public void ErrorLogExportsToCsvWithCommasAndQuotesEscaped()
        {
            var output = new MemoryStream();
            // The path callback receives the file and then the connector, giving FS1:/share/a.doc.
            new ExportWriterFactory(IoSetup.Settings("Csv")).ErrorLogExporter.WriteOutput(ErrorLog(), output, (f, c) => c + ":" + f);

            // Dates are written as local time in the invariant culture's default format.
            var date = Utc.ToLocalTime().ToString(CultureInfo.InvariantCulture);
            Assert.Equal(
                "Full Path,Error,Date" + Environment.NewLine +
                "FS1:/share/a.doc,\"Access denied, code 5\"," + date + Environment.NewLine +
                "FS1:/share/b.doc,\"File \"\"b.doc\"\" is locked\"," + date + Environment.NewLine,
                Text(output));
        }

        [Fact]
        public void ActionAuditLogExportsToCsvUnderItsDescription()
        {
            var repository = new Mock<ITaskRepository>();
            // The repository returns one audit entry for process 42, whose original path contains
            // a comma.
            repository.Setup(r => r.GetProcessAuditLog<ActionAuditLogEntry>(42)).Returns(new[]
            {
                new AuditLogEntry<ActionAuditLogEntry>(new ActionAuditLogEntry("Copy", "/a, first", "/b") , "alice", Utc)
            });
            var workItem = new Mock<ISchedulerWorkItem>();
            workItem.Setup(w => w.GetFullDescription(TaskType.Uninitialized)).Returns("Copy \"Finance\", nightly");

            var output = new MemoryStream();
            new CsvActionAuditLogExporter(repository.Object).WriteOutput(workItem.Object, 42, output);

            // The description comes first after "# ", quoted with doubled inner quotes. Unset
            // columns stay empty, and the timestamp is local time as yyyy/MM/dd HH:mm:ss.
            Assert.Equal(
                "# \"Copy \"\"Finance\"\", nightly\"" + Environment.NewLine +
                "Operation,OriginalFile,CreatedFile,RetainedMasterFile,OriginalAction,ShortcutFile,Metadata,Username,Timestamp" + Environment.NewLine +
                "Copy,\"/a, first\",/b,,,,,alice," + Utc.ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss") + Environment.NewLine,
                Text(output));
        }

        [Fact]
        public void ContainerReportExportsToCsv()
        {
            // The CSV shows 1 of 4 files and 10 of 40 in size, both at 25 percent, and the folder
            // name holds a comma and quotes.
            var container = AggregatedContainerBuilder.Build(0, 3, new Uri("file:///share/x"), "Q1, \"final\"", "FS1", 10, 40, 1, 4, 2, 25, 25, "bob");

            var output = new MemoryStream();
            // The callback joins the connector name and the URI path with |.
            new ExportWriterFactory(IoSetup.Settings("Csv")).ReportContainerExporter.WriteOutput(new[] { container }, output, (c, u) => c + "|" + u.AbsolutePath);

            Assert.Equal(
                "Parent Path,Folder Name,Matched Files,Total Files,Matched Size,Total Size,Matched Files Percentage,Matched Size Percentage" + Environment.NewLine +
                "FS1|/share/x,\"Q1, \"\"final\"\"\",1,4,10,40,25,25" + Environment.NewLine,
                Text(output));
        }

        [Fact]
        public void ErrorLogExportedToXlsxReadsBack()
        {
            // A unique temporary .xlsx path, which the finally block deletes whatever happens.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            try
            {
                using (var file = File.Create(path))
                {
                    new ExportWriterFactory(IoSetup.Settings("Xlsx")).ErrorLogExporter.WriteOutput(ErrorLog(), file, (f, c) => c + ":" + f);
                }

                using (var reader = new ImportReaderFactory().GetReaderForImportFile(path))
                {
                    Assert.Equal(new[] { "Full Path", "Error", "Date" }, reader.GetHeaders());
                    // The date cell reads back as a date only, local time as yyyy/MM/dd.
                    var date = Utc.ToLocalTime().ToString("yyyy/MM/dd");
                    Assert.Equal(new[]
                    {
                        new[] { "FS1:/share/a.doc", "Access denied, code 5", date },
                        new[] { "FS1:/share/b.doc", "File \"b.doc\" is locked", date }
                    }, reader.GetRows().ToList());
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ContainerReportExportedToXlsxReadsNumbersBackByTheirFormat()
        {
            // A total size of 40000 is large enough for the N format to show a group separator in
            // cultures that use one.
            var container = AggregatedContainerBuilder.Build(0, 3, new Uri("file:///share/x"), "x", "FS1", 10, 40000, 1, 4, 2, 25, 25, "bob");
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            try
            {
                using (var file = File.Create(path))
                {
                    new ExportWriterFactory(IoSetup.Settings("Xlsx")).ReportContainerExporter.WriteOutput(new[] { container }, file, (c, u) => c + "|" + u.AbsolutePath);
                }

                using (var reader = new ImportReaderFactory().GetReaderForImportFile(path))
                {
                    // Integer columns carry the "0" format, which the reader renders with "N".
                    Assert.Equal(new[] { "FS1|/share/x", "x", 1m.ToString("N"), 4m.ToString("N"), 10m.ToString("N"), 40000m.ToString("N"), 25m.ToString("N"), 25m.ToString("N") },
                        reader.GetRows().Single());
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
