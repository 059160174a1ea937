/*
 * Writes aggregated containers to an Excel workbook, one row per container, under the fixed
 * ReportContainer headers set in the constructor. Each row holds the formatted path and folder
 * name, followed by matched and total file counts, sizes and percentages.
 */
namespace CydeTec.IO.Reporting
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CydeTec.Model;
    using CydeTec.Model.Analysis;
    using CydeTec.Model.IO;

    public class XlsxReportContainerExportWriter : BaseXlsxWriter, IReportContainerExportWriter
    {
        public XlsxReportContainerExportWriter()
        {
            Headers = ExportHeader.ReportContainer;
        }

        public void WriteOutput(IEnumerable<AggregatedContainer> containerList, System.IO.Stream outputStream, Func<string, Uri, string> pathFormatter)
        {
            WriteOutput(containerList.Select(c => GetCells(c, pathFormatter)), outputStream);
        }

        private IEnumerable<object> GetCells(AggregatedContainer container, Func<string, Uri, string> pathFormatter)
        {
            // The eight cells match the header columns by position only. Adding or reordering a
            // cell needs the same change in ExportHeader.ReportContainer.
            return new List<object>
                       {
                           pathFormatter(container.ConnectorName, container.Path),
                           container.FolderName,
                           container.MatchedFiles,
                           container.TotalFiles,
                           container.MatchedSize,
                           container.TotalSize,
                           container.MatchedPercentageFiles,
                           container.MatchedPercentageSize
                       };
        }
    }
}
