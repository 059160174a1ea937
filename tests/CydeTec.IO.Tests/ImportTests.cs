using System;
using System.IO;
using System.Linq;
using CydeTec.Core;
using CydeTec.IO.Import;
using Xunit;

namespace CydeTec.IO.Tests
{
    public class ImportTests
    {
        [Fact]
        public void CsvImportReadsHeadersAndRowsAndSkipsComments()
        {
            // The upper-case ".CSV" extension is accepted here.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".CSV");
            // The "#" line is skipped. The duplicate "Name" column appears once in the headers,
            // and lookup is case-insensitive and returns its last index, 2. Rows keep all three
            // fields, with the quoted comma kept inside one field.
            File.WriteAllText(path, "# exported 2020\nName,AGE,Name\nBob,30,B2\n\"Smith, J\",41,S2\n");
            try
            {
                using (var reader = new ImportReaderFactory().GetReaderForImportFile(path))
                {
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

        [Theory]
        [InlineData("import.txt", "Un-Supported import format : .txt")]
        public void ImportOfAnotherExtensionIsRefused(string fileName, string message)
        {
            // The file does not exist; the extension alone is enough to refuse it.
            var error = Assert.Throws<ANException>(() => new ImportReaderFactory().GetReaderForImportFile(fileName));
            Assert.Equal(message, error.Message);
        }
    }
}
