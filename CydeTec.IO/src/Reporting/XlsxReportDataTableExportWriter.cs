/*
 * Writes a report data table to an Excel workbook using the column headers of a saved view.
 * SetHeaders replaces the inherited Headers and records whether the view has matched counts, and
 * WriteOutput calls it before handing rows to the base writer. Hierarchical tables are flattened
 * in pre-order and give five cells per row, or seven with scores. Flat tables give three cells per
 * row.
 */
namespace CydeTec.IO.Reporting
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using CydeTec.Model;
    using CydeTec.Model.IO;
    using CydeTec.Model.Reporting;
    using CydeTec.Model.Reporting.SavedViews;

    public class XlsxReportDataTableExportWriter : BaseXlsxWriter, IReportDataTableExportWriter
    {
        /// <summary>
        /// Read by GetHierarchicalCells while the base writer enumerates the rows, so it must be
        /// set before WriteOutput hands them over.
        /// </summary>
        private bool _hasScore;

        private void SetHeaders(SavedView view)
        {
            // Assigned rather than added to, so headers from an earlier export on the same
            // instance do not carry over.
            Headers = view
                .GetDataTableColumnHeaders();

            _hasScore = view.HasMatchedCount();
        }

        public void WriteOutput(SavedView reportView, ReportDataTable data, Stream outputStream)
        {
            SetHeaders(reportView);

            if (data is HierarchicalReportDataTable)
            {
                WriteOutput(
                    WriteHierarchicalDataTable(data.Rows),
                    outputStream);
            } 
            else 
            {
                WriteOutput(
                    data.Rows.Select(this.GetCells),
                    outputStream);
            }
        }

        private IEnumerable<IEnumerable<object>> WriteHierarchicalDataTable(IEnumerable<ReportDataTable.Row> rows)
        {
            // Cast throws InvalidCastException for a row of another type. A row with Id zero or
            // less is skipped along with its whole subtree.
            foreach (var row in rows.Cast<HierarchicalReportDataTable.HierarchicalRow>())
            {
                if (row.Id > 0)
                {
                    yield return GetHierarchicalCells(row);

                    if (row.Children != null && row.Children.Any())
                    {
                        foreach (var line in WriteHierarchicalDataTable(row.Children))
                        {
                            yield return line;
                        }
                    }
                }
            }
        }

        private IEnumerable<object> GetHierarchicalCells(HierarchicalReportDataTable.HierarchicalRow row)
        {
            // The row needs at least two values, or ElementAt throws ArgumentOutOfRangeException.
            var cells = new List<object>
                   {
                       row.Values.ElementAt(0),
                       row.Values.ElementAt(1),
                       row.FolderCount,
                       row.FileCount,
                       row.Size
                   };

            if (_hasScore)
            {
                cells.Add(row.MatchedFileCount);
                cells.Add(row.MatchedSize);
            }

            return cells;
        }

        private IEnumerable<object> GetCells(ReportDataTable.Row row)
        {
            return new List<object>
                   {
                       row.Values.ElementAt(0),
                       row.FileCount,
                       row.Size
                   };
        }
    }
}
