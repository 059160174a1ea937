/*
 * xUnit tests of ImportReaderFactory, which picks a reader from the file's extension. Each test
 * writes a real file under the temp folder with a unique name and deletes it in finally, even when
 * an assertion fails.
 */
using System;
using System.IO;
using System.Linq;
using CydeTec.Core;
using CydeTec.IO.Import;
using SpreadsheetLight;
using Xunit;

namespace CydeTec.IO.Tests
{
    public class ImportTests
    {
        [Fact]
        public void CsvImportReadsHeadersAndRowsAndSkipsComments()
        {
            // The upper-case ".CSV" shows that the extension is matched without regard to case.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".CSV");
            // The "#" line is expected to be skipped. The header names "Name" twice, and the
            // quoted "Smith, J" holds a comma that must not split the field.
            File.WriteAllText(path, "# exported 2020\nName,AGE,Name\nBob,30,B2\n\"Smith, J\",41,S2\n");
            try
            {
                using (var reader = new ImportReaderFactory().GetReaderForImportFile(path))
                {
                    // GetHeaders gives each name once, while GetFieldIndex matches without case
                    // and gives 2 for "name", the index of the later duplicate. Rows still keep
                    // all three columns.
                    Assert.Equal(new[] { "Name", "AGE" }, reader.GetHeaders());
                    Assert.Equal(2, reader.GetFieldIndex("name"));
                    Assert.Equal(1, reader.GetFieldIndex("Age"));
                    Assert.Equal(new[] { new[] { "Bob", "30", "B2" }, new[] { "Smith, J", "41", "S2" } }, reader.GetRows().ToList());
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void XlsxImportShowsCurrencyOnlyForCurrencyFormats()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            try
            {
                using (var document = new SLDocument())
                using (var file = File.Create(path))
                {
                    document.SetCellValue(1, 1, "Size");
                    document.SetCellValue(1, 2, "Price");
                    document.SetCellValue(2, 1, 1234.5m);
                    document.SetCellValue(2, 2, 1234.5m);
                    document.SetColumnStyle(1, new SLStyle { FormatCode = "#,##0.00" });
                    document.SetColumnStyle(2, new SLStyle { FormatCode = "$#,##0.00" });
                    document.SaveAs(file);
                }

                using (var reader = new ImportReaderFactory().GetReaderForImportFile(path))
                {
                    // Both cells hold 1234.5, but only the column whose format has a "$" is
                    // expected as currency text in the current culture; the other is expected as a
                    // grouped number.
                    Assert.Equal(new[] { 1234.5m.ToString("N"), 1234.5m.ToString("C") }, reader.GetRows().Single());
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Theory]
        [InlineData("import.txt", "Un-Supported import format : .txt")]
        public void ImportOfAnotherExtensionIsRefused(string fileName, string message)
        {
            var error = Assert.Throws<ANException>(() => new ImportReaderFactory().GetReaderForImportFile(fileName));
            Assert.Equal(message, error.Message);
        }
    }
}
