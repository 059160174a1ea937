/*
 * Builds an audit log exporter for a task in the chosen export type.
 */
using CydeTec.Model.IO;
using CydeTec.Model.Scheduling;

namespace CydeTec.Model.Actions
{
    public interface IAuditLogExporterFactory
    {
        IAuditLogExporter CreateExporter(TaskData task, ImportExportType exportType);
    }
}
