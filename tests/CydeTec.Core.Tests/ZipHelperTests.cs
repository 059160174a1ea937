/*
 * Exercises ZipHelper against real archives in a per-test temporary folder. The tests write files
 * into a zip under chosen entry names and find and read entries back, case-insensitively by
 * default. They also replace an existing archive, read CSV and XML entries into objects, and
 * stream a zip whose entry times come from SystemTime. CsvRow and XmlDoc are target types whose
 * names match the sample CSV header and XML root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CydeTec.Core.IO;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace CydeTec.Core.Tests
{
    public class CsvRow
    {
        public string Name { get; set; }
        public int Size { get; set; }
    }

    public class XmlDoc
    {
        public string Title { get; set; }
    }

    /// <summary>
    /// xUnit does not run tests in the same collection in parallel, which matters because one test
    /// here replaces the process-wide SystemTime.GetNow.
    /// </summary>
    [Collection("SystemTime")]
    public class ZipHelperTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder, and Dispose
        /// removes it with its contents.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ziphelper-" + Guid.NewGuid().ToString("N"));

        public ZipHelperTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private string WriteFile(string name, string content)
        {
            var path = Path.Combine(_dir, name);
            File.WriteAllText(path, content);
            return path;
        }

        private static string ReadAll(Stream stream)
        {
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        [Fact]
        public void WritesZipOfFilesAndReadsOneBackByAnyCase()
        {
            var zip = Path.Combine(_dir, "out.zip");
            // FileDefinition takes the entry name inside the archive first and the source file
            // path second, and the second entry sits under a folder.
            var files = new[]
            {
                new FileDefinition("A.txt", WriteFile("a-source.txt", "alpha")),
                new FileDefinition("docs/B.txt", WriteFile("b-source.txt", "bravo"))
            };

            // The return value is the number of entries written.
            Assert.Equal(2, ZipHelper.WriteZipFile(zip, files));
            // Without the flag, ContainsFile matches case-insensitively, so a.TXT finds A.txt.
            Assert.True(ZipHelper.ContainsFile(zip, "a.TXT"));
            Assert.Equal("bravo", ReadAll(ZipHelper.ParseFileStream(zip, "DOCS/b.txt")));
        }

        [Theory]
        [InlineData("a.TXT", true, true)]
        [InlineData("a.TXT", false, false)]
        [InlineData("A.txt", false, true)]
        [InlineData("C.txt", true, false)]
        public void ContainsFileMatchesCaseOnlyWhenAsked(string name, bool ignoreCase, bool expected)
        {
            var zip = Path.Combine(_dir, "case.zip");
            ZipHelper.WriteZipFile(zip, new[] { new FileDefinition("A.txt", WriteFile("a.txt", "alpha")) });

            Assert.Equal(expected, ZipHelper.ContainsFile(zip, name, ignoreCase));
        }

        [Fact]
        public void WriteZipFileReplacesAnExistingArchive()
        {
            var zip = Path.Combine(_dir, "again.zip");
            ZipHelper.WriteZipFile(zip, new[] { new FileDefinition("old.txt", WriteFile("old.txt", "old")) });

            Assert.Equal(1, ZipHelper.WriteZipFile(zip, new[] { new FileDefinition("new.txt", WriteFile("new.txt", "new")) }));
            // Writing to the same path again leaves only the new entries instead of adding to the
            // old archive.
            Assert.False(ZipHelper.ContainsFile(zip, "old.txt"));
        }

        [Fact]
        public void MissingEntriesGiveNullAndCsvGivesOneNull()
        {
            var zip = Path.Combine(_dir, "missing.zip");
            ZipHelper.WriteZipFile(zip, new[] { new FileDefinition("A.txt", WriteFile("a.txt", "alpha")) });

            // A missing entry gives null for the raw stream and for the XML object, but the CSV
            // reader yields a sequence holding one null element, not an empty one.
            Assert.Null(ZipHelper.ParseFileStream(zip, "none.txt"));
            Assert.Null(ZipHelper.ParseXmlFile<XmlDoc>(zip, "none.xml"));
            Assert.Equal(new CsvRow[] { null }, ZipHelper.ParseCsvFile<CsvRow>(zip, "none.csv").ToArray());
        }

        [Fact]
        public void CsvAndXmlEntriesAreReadIntoObjects()
        {
            var zip = Path.Combine(_dir, "data.zip");
            ZipHelper.WriteZipFile(zip, new[]
            {
                new FileDefinition("rows.csv", WriteFile("rows.csv", "Name,Size\na,1\nb,22\n")),
                new FileDefinition("doc.xml", WriteFile("doc.xml", "<XmlDoc><Title>Report</Title></XmlDoc>"))
            });

            // Lookup is case-insensitive here too: ROWS.csv finds rows.csv.
            var rows = ZipHelper.ParseCsvFile<CsvRow>(zip, "ROWS.csv").ToList();

            Assert.Equal(new[] { "a:1", "b:22" }, rows.Select(r => r.Name + ":" + r.Size));
            // The XML root element name matches the class name XmlDoc.
            Assert.Equal("Report", ZipHelper.ParseXmlFile<XmlDoc>(zip, "doc.xml").Title);
        }

        [Fact]
        public void StreamedZipIsStampedWithSystemTimeAndClosesTheOutput()
        {
            // Zip entries store times at two-second resolution, so an even seconds value
            // round-trips exactly and the equality below can hold.
            var stamp = new DateTime(2020, 5, 6, 7, 8, 10);
            var output = new MemoryStream();
            // Every SystemTime.GetNow call now returns the fixed stamp, and the finally block
            // restores the real clock even if the helper throws.
            SystemTime.GetNow = () => stamp;
            try
            {
                ZipHelper.CreateZipFileMemoryStream(new[] { new FileDefinition("A.txt", WriteFile("a.txt", "alpha")) }, output);
            }
            finally
            {
                SystemTime.RestoreDefault();
            }

            // The helper closes the output stream. ToArray still works on a closed MemoryStream,
            // so the archive is reopened from a copy of its bytes.
            Assert.False(output.CanRead);
            using (var zip = new ZipFile(new MemoryStream(output.ToArray())))
            {
                var entry = zip.GetEntry("A.txt");
                Assert.Equal(stamp, entry.DateTime);
                Assert.Equal("alpha", ReadAll(zip.GetInputStream(entry)));
            }
        }

        [Fact]
        public void WriteZipFileStreamReturnsTheArchiveLength()
        {
            var zip = Path.Combine(_dir, "stream.zip");

            var length = ZipHelper.WriteZipFileStream(zip, new[] { new FileDefinition("A.txt", WriteFile("a.txt", "alpha")) });

            // The returned length must equal the size of the written file on disk.
            Assert.Equal(new FileInfo(zip).Length, length);
            Assert.True(ZipHelper.ContainsFile(zip, "A.txt"));
        }
    }
}
