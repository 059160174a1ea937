using CydeTec.Model.Reporting;
using CydeTec.Model.Reporting.SavedViews;
using System.IO;

namespace CydeTec.Model.IO
{
    /// <summary>
    /// Writes report data laid out by the saved view's configuration.
    /// </summary>
    public interface IReportDataTableExportWriter
    {
        /// <summary>
        /// Export Report Data Table
        /// </summary>
        /// <param name="savedView">configuration of the data table.</param>
        /// <param name="data">Data to be exported</param>
        /// <param name="outputStream">Stream of the exported file.</param>
        void WriteOutput(SavedView savedView, ReportDataTable data, Stream outputStream);
    }
}
