/*
 * Hands out CSV or XLSX export writers according to the import/export type, which is read from
 * system settings once, when the factory is constructed. Each exporter property calls a private
 * method that switches on the stored type and resolves the matching concrete writer from
 * ServiceLocator on every access. Audit log exporters are delegated to a separate factory that
 * receives the same type. Changing the setting later has no effect on an existing factory.
 */
using System;
using CydeTec.Core;
using CydeTec.IO.Reporting;
using CydeTec.IO.Scheduling;
using CydeTec.Model.Actions;
using CydeTec.Model.Configuration;
using CydeTec.Model.IO;
using CydeTec.Model.Services.Configuration;

namespace CydeTec.IO
{
    public class ExportWriterFactory : IExportWriterFactory
    {
        public ExportWriterFactory(ISystemSettingsService systemSettingsService)
        {
            // The setting is read only here. GetValue converts its stored value to
            // ImportExportType, and the result is kept for the factory's lifetime.
            var exportType = systemSettingsService.GetSetting(SystemSettingType.Management, 9, "IMPORT_EXPORT_TYPE");
            ExportType = exportType.GetValue<ImportExportType>();
        }

        /// <summary>
        /// The private setter keeps this fixed after construction, and every writer selection below
        /// uses it.
        /// </summary>
        public ImportExportType ExportType { get; private set; }

        /// <summary>
        /// Each read goes through the locator again, so two reads may return different instances
        /// depending on how the locator registers the writer.
        /// </summary>
        public ICustomQueryExportWriter CustomQueryExporter
        {
            get { return GetCustomQueryExportWriter(); }
        }

        public IErrorLogExportWriter ErrorLogExporter
        {
            get { return GetErrorLogExportWriter(); }
        }

        public IReportContainerExportWriter ReportContainerExporter
        {
            get { return GetReportContainerExportWriter(); }
        }

        public IReportDataTableExportWriter ReportDataTableExporter
        {
            get { return GetReportDataTableExportWriter(); }
        }

        public IReportExportWriter ReportFileExporter
        {
            get { return GetReportExportWriter(); }
        }

        private IReportExportWriter GetReportExportWriter()
        {
            switch (ExportType)
            {
                case ImportExportType.Csv:
                    return ServiceLocator.Current.GetService<
                        CydeTec.IO.Reporting.CsvReportExportWriter>();
                case ImportExportType.Xlsx:
                    return ServiceLocator.Current.GetService<
                        CydeTec.IO.Reporting.XlsxReportExportWriter>();
                default:
                    // Any type other than Csv or Xlsx throws here, when a writer is requested, not
                    // when the factory is built.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private IReportDataTableExportWriter GetReportDataTableExportWriter()
        {
            switch (ExportType)
            {
                case ImportExportType.Csv:
                    return ServiceLocator.Current.GetService<
                        CsvReportDataTableExportWriter>();
                case ImportExportType.Xlsx:
                    return ServiceLocator.Current.GetService<
                        XlsxReportDataTableExportWriter>();
                default:
                    throw new ArgumentOutOfRangeException();
            }

        }

        public IAuditLogExporter GetAuditLogExport(Model.Scheduling.TaskData taskData)
        {
            // There is no switch here: the audit log factory receives ExportType alongside the
            // task data, and an unsupported type is not rejected at this level.
            return ServiceLocator.Current.GetService<IAuditLogExporterFactory>().CreateExporter(taskData, ExportType);
        }

        private IReportContainerExportWriter GetReportContainerExportWriter()
        {
            switch (ExportType)
            {
                case ImportExportType.Csv:
                    return ServiceLocator.Current.GetService<
                        CydeTec.IO.Reporting.CsvReportContainerExportWriter>();
                case ImportExportType.Xlsx:
                    return ServiceLocator.Current.GetService<
                        CydeTec.IO.Reporting.XlsxReportContainerExportWriter>();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private IErrorLogExportWriter GetErrorLogExportWriter()
        {
            switch (ExportType)
            {
                case ImportExportType.Csv:
                    // Same Csv/Xlsx selection as the report writers, resolving concrete writer
                    // classes rather than the interface.
                    return ServiceLocator.Current.GetService<CsvProcessErrorLogExportWriter>();
                case ImportExportType.Xlsx:
                    return ServiceLocator.Current.GetService<XlsxProcessErrorLogExportWriter>();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private ICustomQueryExportWriter GetCustomQueryExportWriter()
        {
            switch (ExportType)
            {
                case ImportExportType.Csv:
                    return ServiceLocator.Current.GetService<CsvCustomQueryExportWriter>();
                case ImportExportType.Xlsx:
                    return ServiceLocator.Current.GetService<XlsxCustomQueryExportWriter>();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

    
    }
}
