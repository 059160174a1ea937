/*
 * Exports process error log entries to an Excel sheet through BaseXlsxWriter, using the
 * ProcessErrorLog columns.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CydeTec.Core.Auditing;
using CydeTec.Model.IO;

namespace CydeTec.IO.Scheduling
{
    public class XlsxProcessErrorLogExportWriter : BaseXlsxWriter, IErrorLogExportWriter
    {
        public XlsxProcessErrorLogExportWriter()
        {
            Headers = ExportHeader.ProcessErrorLog;
        }

        public void WriteOutput(IEnumerable<ErrorLogEntry> data, Stream outputStream, System.Func<string, string, string> pathFormatter)
        {
            WriteOutput(data.Select(d => GetCells(d, pathFormatter)), outputStream);
        }

        private IEnumerable<object> GetCells(ErrorLogEntry processLog, System.Func<string, string, string> pathFormatter)
        {
            // The three values must stay in ProcessErrorLog key order, because the base writer
            // picks each cell's type by position. The local DateTime matches the AnyDate column's
            // cast, and a null error becomes an empty cell.
            return new List<object>
            {
                pathFormatter(processLog.FileName, processLog.ConnectorName),
                processLog.Error,
                processLog.UtcDate.ToLocalTime()
            };
        }
    }
}
