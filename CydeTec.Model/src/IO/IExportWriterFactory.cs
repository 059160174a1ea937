using CydeTec.Model.Scheduling;

namespace CydeTec.Model.IO
{
    /// <summary>
    /// Gives the writers for one export format, so every export from one factory shares the same
    /// ImportExportType.
    /// </summary>
    public interface IExportWriterFactory
    {
        /// <summary>
        /// Format of the exported file.
        /// </summary>
        ImportExportType ExportType { get; }

        /// <summary>
        /// Custom Query export writer
        /// </summary>
        ICustomQueryExportWriter CustomQueryExporter { get; }

        /// <summary>
        /// Error log export writer
        /// </summary>
        IErrorLogExportWriter ErrorLogExporter { get; }

        /// <summary>
        /// Report container file list export writer
        /// </summary>
        IReportContainerExportWriter ReportContainerExporter { get; }
        
        /// <summary>
        /// Report data table export writer
        /// </summary>
        IReportDataTableExportWriter ReportDataTableExporter { get; }

        /// <summary>
        /// Report file list export writer
        /// </summary>
        IReportExportWriter ReportFileExporter { get; }

        /// <summary>
        /// Audit log export writer
        /// </summary>
        IAuditLogExporter GetAuditLogExport(TaskData taskData);
    }
}
