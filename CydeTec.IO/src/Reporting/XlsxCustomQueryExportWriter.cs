/*
 * Runs a custom query and writes its result to an Excel workbook through the base XLSX writer. The
 * first result row supplies the header names, each registered as a string column, and every later
 * row is passed on as data.
 */
namespace CydeTec.IO.Reporting
{
    using System.IO;
    using System.Linq;
    using CydeTec.Core;
    using CydeTec.Model;
    using CydeTec.Model.Data.Reporting;
    using CydeTec.Model.IO;
    using CydeTec.Model.MetaData;
    using CydeTec.Model.Reporting;

    public class XlsxCustomQueryExportWriter : BaseXlsxWriter, ICustomQueryExportWriter
    {
        private readonly ICustomQueryRepository _customQueryRepository;

        public XlsxCustomQueryExportWriter(ICustomQueryRepository customQueryRepository)
        {
            _customQueryRepository = customQueryRepository;
        }

        public void WriteOutput(CustomQuery sqlQuery, Stream outputStream)
        {
            var results = _customQueryRepository.Execute(sqlQuery);

            // First throws InvalidOperationException when the query returns no rows at all.
            foreach (var header in results.First())
            {
                Headers.Add(header, RuleDataType.String);
            }

            base.WriteOutput(results.Skip(1), outputStream);
        }
    }
}
