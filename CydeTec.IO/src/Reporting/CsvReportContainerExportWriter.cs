/*
 * Writes aggregated container statistics as CSV. It writes an encoding header, then a line of
 * column names from the ExportHeader.ReportContainer keys, then one line per container built by
 * WriteDataRow. Each line is encoded as UTF-8, written and flushed before the next container is
 * read, so a failure partway through leaves the earlier rows in the stream. The field order in
 * WriteDataRow must match the order of the header keys.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using CydeTec.Model.Analysis;
using CydeTec.Model.IO;
using System;

namespace CydeTec.IO.Reporting
{
    public class CsvReportContainerExportWriter : BaseCsvWriter, IReportContainerExportWriter
    {
        private string WriteHeadersRow()
        {
            // Only the keys are joined here. The column types in the dictionary are not used by
            // this CSV writer.
            return string.Join(Separator.ToString(), ExportHeader.ReportContainer.Keys);
        }

        /// <summary>
        /// Columns follow ExportHeader.ReportContainer. The path formatter takes the connector name
        /// and the path Uri.
        /// </summary>
        public void WriteOutput(IEnumerable<AggregatedContainer> containerList, Stream outputStream, Func<string, Uri, string> pathFormatter)
        {
            AddEncodingHeader(outputStream, Encoding.UTF8);
            var dummyHeaders = Encoding.UTF8.GetBytes(WriteHeadersRow() + Environment.NewLine);
            outputStream.Write(dummyHeaders, 0, dummyHeaders.Length);
            outputStream.Flush();

            foreach (var container in containerList)
            {
                // WriteDataRow ends its own line, so no newline is added here as it is for the
                // header.
                var dr = Encoding.UTF8.GetBytes(WriteDataRow(container, pathFormatter));
                outputStream.Write(dr, 0, dr.Length);
                outputStream.Flush();
            }
        }
        private string WriteDataRow(AggregatedContainer container, Func<string, Uri, string> pathFormatter)
        {
            var buffer = new StringBuilder();

            // The path and the folder name are the only escaped fields, since they hold free text.
            buffer.Append(Escape(pathFormatter(container.ConnectorName, container.Path)));
            buffer.Append(Separator);

            buffer.Append(Escape(container.FolderName));
            buffer.Append(Separator);

            // Numbers are appended with the current culture and not escaped. A culture with a
            // decimal comma could clash with the separator if these values are fractional.
            buffer.Append(container.MatchedFiles);
            buffer.Append(Separator);

            buffer.Append(container.TotalFiles);
            buffer.Append(Separator);

            buffer.Append(container.MatchedSize);
            buffer.Append(Separator);

            buffer.Append(container.TotalSize);
            buffer.Append(Separator);

            buffer.Append(container.MatchedPercentageFiles);
            buffer.Append(Separator);

            buffer.Append(container.MatchedPercentageSize);
            // The last field ends with a newline instead of a separator, which gives eight fields
            // to match the eight header keys.
            buffer.Append(Environment.NewLine);

            return buffer.ToString();
        }
    }
}
