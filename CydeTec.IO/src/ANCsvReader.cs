/*
 * Streams raw CSV rows as string arrays for import. When headers are requested, the constructor
 * first reads the file on its own to map each header name to its column index, then opens it again
 * for row reading. GetRows skips the header row on that second reader, so callers see only data
 * rows. Dispose releases the row reader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CydeTec.IO.Import;
using CydeTec.Model.IO;
using CsvHelper;
using CsvHelper.Configuration;

namespace CydeTec.IO
{
    public class ANCsvReader : BaseImportReader, IImportReader
    {
        /// <summary>
        /// Both the header pass and the row reader use this configuration, so they skip the same
        /// comment lines. CsvHelper's default comment character is '#', the same prefix that
        /// BaseCsvWriter.FormatComment writes.
        /// </summary>
        private readonly Configuration _csvConfig = new Configuration() { AllowComments = true};

        private CsvReader _csv;

        private bool _disposed = false;

        public ANCsvReader(string filePath, bool hasHeaders)
        {
            if (hasHeaders)
            {
                BuildHeaderDictionary(filePath);
            }

            // FileShare.ReadWrite lets the file be read while another process has it open for
            // writing. A byte order mark, if present, overrides Encoding.Default.
            _csv = new CsvReader(new StreamReader(new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default, true), _csvConfig);
        }

        private void BuildHeaderDictionary(string filePath)
        {
            HeaderIndexDictionary = new Dictionary<string, int>(StringComparer.InvariantCultureIgnoreCase);

            using (var tempCsv = new CsvReader(new StreamReader(new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default, true), _csvConfig))
            { 
           
                tempCsv.Read();
                tempCsv.ReadHeader();
                var headers = tempCsv.Context.HeaderRecord;

                for (var i = 0; i < headers.Count(); i++)
                {
                    if (!string.IsNullOrEmpty(headers[i]))
                    {
                        // Names compare case-insensitively, so "Name" and "NAME" collide and the
                        // later column index wins. Blank headers get no entry.
                        HeaderIndexDictionary[headers[i]] = i;
                    }
                }
            }
        }

        public IEnumerable<string[]> GetRows()
        {
            // HeaderIndexDictionary is set by the constructor when hasHeaders is true, and then
            // the first record is discarded here.
            if (HeaderIndexDictionary != null) // skip the first (header) row of data, already parsed.
            {
                _csv.Parser.Read(); 
            }

            // Rows are produced lazily from the one shared reader, so enumerating advances it. The
            // loop ends when Parser.Read returns null at end of file.
            while (true)
            {
                var row = _csv.Parser.Read();
                if (row == null) break;

                yield return row;
            }
        }

   

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _csv?.Dispose();
                }

                _csv = null;

                _disposed = true;
            }
        }
    }
}
