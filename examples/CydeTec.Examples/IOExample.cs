using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using AutoMapper;
using CydeTec.Core.Auditing;
using CydeTec.Core.IoC;
using CydeTec.IO;
using CydeTec.IO.FileFormat;
using CydeTec.IO.FilteredStreams;
using CydeTec.IO.Import;
using CydeTec.Model;
using CydeTec.Model.Configuration;
using CydeTec.Model.Services.Configuration;
using ICSharpCode.SharpZipLib.Zip;
using OpenMcdf;

namespace CydeTec.Examples
{
    /// <summary>
    /// Exports a small error log to CSV and XLSX through <see cref="ExportWriterFactory"/>, reads
    /// both files back through <see cref="ImportReaderFactory"/>, then makes a .docx and a .doc-like
    /// compound file, sniffs their formats with <see cref="FileFormatSniffer"/> and prints their
    /// filtered text from <see cref="FilteredStreamFactory"/>. Files go to the folder named on the
    /// command line (default: io-example in the current folder).
    /// </summary>
    public static class IOExample
    {
        public static void Run(string[] args)
        {
            var folder = Directory.CreateDirectory(args.Length > 0 ? args[0] : "io-example").FullName;

            // What the library's caller sets up once: both AutoMapper profiles and the IoC container
            // behind ServiceLocator (which resolves the CSV and XLSX writers).
            Mapper.Initialize(cfg =>
            {
                cfg.AddProfile<AutoMapperModelProfile>();
                cfg.AddProfile<AutoMapperIoProfile>();
            });
            AppDomainContainerHelper.GetUnityContainer();

            var errors = new List<ErrorLogEntry>
            {
                new ErrorLogEntry("Access denied, code 5", null) { FileName = "/share/a.doc", ConnectorName = "FS1", UtcDate = new DateTime(2020, 1, 31, 14, 5, 0, DateTimeKind.Utc) },
                new ErrorLogEntry("File \"b.doc\" is locked", 7) { FileName = "/share/b.doc", ConnectorName = "FS1", UtcDate = new DateTime(2020, 2, 1, 9, 30, 0, DateTimeKind.Utc) }
            };

            foreach (var exportType in new[] { "Csv", "Xlsx" })
            {
                var path = Path.Combine(folder, "errors." + exportType.ToLowerInvariant());
                using (var file = File.Create(path))
                {
                    new ExportWriterFactory(new ExportTypeSetting(exportType)).ErrorLogExporter.WriteOutput(errors, file, (name, connector) => connector + ":" + name);
                }
                Console.WriteLine("Wrote " + path);

                using (var reader = new ImportReaderFactory().GetReaderForImportFile(path))
                {
                    Console.WriteLine("  headers: " + string.Join(" | ", reader.GetHeaders()));
                    foreach (var row in reader.GetRows())
                    {
                        Console.WriteLine("  row:     " + string.Join(" | ", row));
                    }
                }
            }

            var docx = Path.Combine(folder, "sample.docx");
            WriteDocx(docx);
            var doc = Path.Combine(folder, "sample.doc");
            WriteCompoundFile(doc);

            foreach (var path in new[] { docx, doc })
            {
                FileFormatClass format;
                using (var stream = File.OpenRead(path))
                {
                    format = FileFormatSniffer.SniffFileFormat(stream);
                }
                Console.WriteLine(Path.GetFileName(path) + ": " + format);

                using (var filtered = FilteredStreamFactory.CreateFilteredStream(path, format))
                using (var text = new StreamReader(filtered, Encoding.UTF8))
                {
                    Console.WriteLine("  filtered: " + text.ReadToEnd());
                }
            }
        }

        /// <summary>
        /// A minimal Word document: its content types and the document and styles parts.
        /// </summary>
        private static void WriteDocx(string path)
        {
            using (var zip = new ZipOutputStream(File.Create(path)))
            {
                foreach (var part in new Dictionary<string, string>
                {
                    { "[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"/>" },
                    { "word/document.xml", "<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body><w:p><w:r><w:t>Quarterly report</w:t></w:r></w:p></w:body></w:document>" },
                    { "word/_rels/document.xml.rels", "<Relationships/>" },
                    { "word/styles.xml", "<w:styles xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"/>" }
                })
                {
                    zip.PutNextEntry(new ZipEntry(part.Key));
                    var bytes = Encoding.UTF8.GetBytes(part.Value);
                    zip.Write(bytes, 0, bytes.Length);
                }
            }
        }

        /// <summary>
        /// A compound file shaped like a Word 97-2003 document: a WordDocument stream, an object
        /// pool and a summary property set (which the filter leaves out).
        /// </summary>
        private static void WriteCompoundFile(string path)
        {
            using (var root = RootStorage.Create(path))
            {
                foreach (var entry in new[] { new { Name = "WordDocument", Text = "Quarterly report body" }, new { Name = "\u0005SummaryInformation", Text = "Author: Alice" } })
                {
                    using (var stream = root.CreateStream(entry.Name))
                    {
                        var bytes = Encoding.ASCII.GetBytes(entry.Text);
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }
                using (var ole = root.CreateStorage("ObjectPool").CreateStream("Ole"))
                {
                    ole.Write(Encoding.ASCII.GetBytes("[embedded]"), 0, 10);
                }
            }
        }

        /// <summary>
        /// The host's system settings as far as the export factory reads them: the management
        /// setting IMPORT_EXPORT_TYPE (Csv or Xlsx).
        /// </summary>
        private class ExportTypeSetting : ISystemSettingsService
        {
            private readonly SystemSetting _setting;

            public ExportTypeSetting(string exportType)
            {
                _setting = SystemSettingBuilder.BuildSetting(1, SystemSettingType.Management, 9, "IMPORT_EXPORT_TYPE", exportType, "Csv",
                    "Import/export type", "", SystemSettingBuilder.BuildRule(1, "ImportExportType", DataType.Enum, ""));
            }

            public SystemSetting GetSetting(SystemSettingType settingType, int configGroup, string settingKey)
            {
                return settingType == _setting.Context.SettingType && configGroup == _setting.Context.ParentId && settingKey == _setting.Key ? _setting : null;
            }

            public IEnumerable<SystemSetting> GetSettings(SystemSettingType settingType, int parentId, int contextId = -1)
            {
                return GetSetting(settingType, parentId, _setting.Key) != null ? new[] { _setting } : Enumerable.Empty<SystemSetting>();
            }

            public void SaveSettings(IEnumerable<SystemSetting> settings)
            {
                throw new NotSupportedException();
            }

            public ISystemHealthFlag GetHealthFlag(SystemHealthFlagType type)
            {
                throw new NotSupportedException();
            }

            public void SetHealthFlag(SystemHealthFlagType type, string value)
            {
                throw new NotSupportedException();
            }
        }
    }
}
