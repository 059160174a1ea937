/*
 * Writes a report data table as a UTF-8 CSV stream, using the column headers of a saved view.
 * WriteOutput writes the encoding header, then the header row, then each data line, and flushes
 * after each one. WriteHeadersRow also records in _hasScore whether the view has matched counts.
 * The hierarchical row writer reads that flag to decide on two extra fields, so the header must be
 * written before any data row. Flat tables give three fields per line, and hierarchical rows give
 * five, or seven with scores.
 */
namespace CydeTec.IO.Reporting
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using CydeTec.Model;
    using CydeTec.Model.IO;
    using CydeTec.Model.MetaData;
    using CydeTec.Model.Reporting;
    using CydeTec.Model.Reporting.SavedViews;

    public partial class CsvReportDataTableExportWriter : BaseCsvWriter, IReportDataTableExportWriter
    {
        /// <summary>
        /// Set by WriteHeadersRow and read by the hierarchical WriteRow. It keeps the previous
        /// view's value until the next header row is written.
        /// </summary>
        private bool _hasScore;

        private string WriteHeadersRow(SavedView view)
        {
            var headers = view
                .GetDataTableColumnHeaders();

            _hasScore = view.HasMatchedCount();

            return string.Join(",", headers.Keys);
        }

        /// <summary>
        /// Hierarchical tables are flattened depth-first, while flat tables give one line a row.
        /// </summary>
        private IEnumerable<string> WriteDataRows(ReportDataTable data)
        {
            // In the flat branch the row's static type is ReportDataTable.Row, which selects the
            // three-field WriteRow overload. The hierarchical branch casts first and so reaches
            // the five- or seven-field one.
            return data is HierarchicalReportDataTable
                ? WriteHierarchialDataTable(data.Rows)
                : data.Rows.Select(row => WriteRow(row));
        }

        private IEnumerable<string> WriteHierarchialDataTable(IEnumerable<ReportDataTable.Row> rows)
        {
            // Cast throws InvalidCastException if a hierarchical table holds a row of another
            // type. A row with Id zero or less is skipped together with all its children, because
            // children are only visited inside the check: a parent with Id 0 and a child with Id 5
            // writes nothing.
            foreach (var row in rows.Cast<HierarchicalReportDataTable.HierarchicalRow>())
            {
               if (row.Id > 0)
               {
                    // The parent is yielded before its children, which gives a pre-order listing.
                    yield return WriteRow(row);

                    if (row.Children != null && row.Children.Any())
                    {
                        foreach (var line in WriteHierarchialDataTable(row.Children))
                        {
                            yield return line;
                        }
                    }
                }
            }
        }

        private string WriteRow(HierarchicalReportDataTable.HierarchicalRow row)
        {
            var buffer = new StringBuilder();
            // The row needs at least two values, or ElementAt throws ArgumentOutOfRangeException.
            buffer.Append(Escape(row.Values.ElementAt(0)));
            buffer.Append(',');
            buffer.Append(Escape(row.Values.ElementAt(1)));
            buffer.Append(',');
            buffer.Append(row.FolderCount);
            buffer.Append(',');
            buffer.Append(row.FileCount);
            buffer.Append(',');
            buffer.Append(row.Size);

            // The two score fields follow the header decision, so a view with matched counts gives
            // seven fields and any other view gives five.
            if (_hasScore)
            {
                buffer.Append(',');
                buffer.Append(row.MatchedFileCount);
                buffer.Append(',');
                buffer.Append(row.MatchedSize);
            }

            buffer.AppendLine();

            return buffer.ToString();
        }

        private string WriteRow(ReportDataTable.Row row)
        {
            var buffer = new StringBuilder();
            buffer.Append(Escape(row.Values.ElementAt(0)));
            buffer.Append(',');
            buffer.Append(row.FileCount);
            buffer.Append(',');
            buffer.Append(row.Size);
            buffer.AppendLine();

            return buffer.ToString();
        }

        public void WriteOutput(SavedView view, ReportDataTable data, System.IO.Stream outputStream)
        {
            AddEncodingHeader(outputStream, Encoding.UTF8);

            // The header string has no line break of its own, so one is added here. Data rows end
            // with AppendLine instead.
            var buffer = Encoding.UTF8.GetBytes(WriteHeadersRow(view) + Environment.NewLine);
            outputStream.Write(buffer, 0, buffer.Length);
            outputStream.Flush();

            foreach (var row in WriteDataRows(data))
            {
                buffer = Encoding.UTF8.GetBytes(row);
                outputStream.Write(buffer, 0, buffer.Length);
                outputStream.Flush();
            }
        }
    }
}
