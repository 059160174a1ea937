/*
 * Runs a saved custom query and writes its results to the stream as UTF-8 CSV, one escaped line
 * per result row. The first line is a comment carrying the current export time, not column names.
 * Each row is written and flushed as soon as it is enumerated, so this writer does not collect the
 * result set.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using CydeTec.Model.Data.Reporting;
using CydeTec.Model.IO;
using CydeTec.Model.Reporting;

namespace CydeTec.IO.Reporting
{
    public class CsvCustomQueryExportWriter : BaseCsvWriter, ICustomQueryExportWriter
    {
        private readonly ICustomQueryRepository _customQueryRepository;

        public CsvCustomQueryExportWriter(ICustomQueryRepository customQueryRepository)
        {
            this._customQueryRepository = customQueryRepository;
        }
        public void WriteOutput(CustomQuery sqlQuery, Stream outputStream)
        {
            AddEncodingHeader(outputStream, Encoding.UTF8);
            var dummyHeaders = Encoding.UTF8.GetBytes(FormatComment(Format(DateTime.Now)) + Environment.NewLine);
            outputStream.Write(dummyHeaders, 0, dummyHeaders.Length);
            outputStream.Flush();

            var results = _customQueryRepository.Execute(sqlQuery);

            foreach (var result in results)
            {
                var dr = Encoding.UTF8.GetBytes(string.Join(Separator.ToString(), result.Select(Escape)) + Environment.NewLine);
                outputStream.Write(dr, 0, dr.Length);
                outputStream.Flush();
            }
        }
    }
}
