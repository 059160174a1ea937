/*
 * Writes process error log entries as UTF-8 CSV. The output is a header line of the
 * ProcessErrorLog column names, then one escaped line per entry holding the path, the error and
 * the local time. The Select produces records lazily, so each entry is formatted, written and
 * flushed before the next one is read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using CydeTec.Core.Auditing;
using CydeTec.Model.IO;

namespace CydeTec.IO.Scheduling
{
    public class CsvProcessErrorLogExportWriter : BaseCsvWriter, IErrorLogExportWriter
    {
        public string WriteHeadersRow()
        {
            return string.Join(Separator.ToString(), ExportHeader.ProcessErrorLog.Keys);
        }

        private string GetRecord(ErrorLogEntry processLog, Func<string, string, string> pathFormatter)
        {
            var record = new StringBuilder();

            // The caller's formatter builds the path column from the entry's file name and
            // connector name, in that order.
            record.Append(Escape(pathFormatter(processLog.FileName, processLog.ConnectorName)));
            record.Append(Separator);

            record.Append(Escape(processLog.Error));
            record.Append(Separator);

            // Invariant culture gives the same month-first date layout whatever the server's
            // culture.
            record.Append(Escape(processLog.UtcDate.ToLocalTime().ToString(CultureInfo.InvariantCulture)));

            record.Append(Environment.NewLine);

            return record.ToString();
        }

        public void WriteOutput(IEnumerable<ErrorLogEntry> data, Stream outputStream, Func<string, string, string> pathFormatter)
        {
            AddEncodingHeader(outputStream, Encoding.UTF8);
            var dummyHeaders = Encoding.UTF8.GetBytes(WriteHeadersRow() + Environment.NewLine);
            outputStream.Write(dummyHeaders, 0, dummyHeaders.Length);
            outputStream.Flush();

            var records = data.Select(d => GetRecord(d, pathFormatter));

            foreach (var record in records)
            {
                var recordBytes = Encoding.UTF8.GetBytes(record);
                outputStream.Write(recordBytes, 0, recordBytes.Length);
                outputStream.Flush();
            }

        }
    }
}
