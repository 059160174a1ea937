using System.Data;
using CydeTec.Model.Reporting;
using CydeTec.Model.Actions.ActionData;

namespace CydeTec.Model.Data.Reporting
{
    /// <summary>
    /// The interface for all ReportDataAccess implementors.  Provides all the methods that we need for constructing reportdata.
    /// </summary>
    public interface IReportData
    {
        /// <summary>
        /// Report action data tied with this ReportData instance.  Completely determines how the group rows are categorized.
        /// </summary>
        IReportActionDataAdapter ReportActionData { get; }

        /// <summary>
        /// Name of the snapshot command to execute for this particular data, this is based on a database command configuration
        /// so it must be available on the configuration database as well as on the data source (local or warehouse).
        /// </summary>
        string SnapshotCommandName { get; }

        /// <summary>
        /// Name of the AdvancedReportExport partial database configuration to utilize for export, this is based on a database command configuration
        /// so it must be available on the configuration database the data source (local or warehouse).  Advanced reports can export both files
        /// and containers, so the data source which implements this partial interface class must have an if check to differentiate which.
        /// </summary>
        string ExportCoreCommandName { get; }

        /// <summary>
        /// Name of the file list command to execute for this particular data, this is based on a sql query configuration
        /// so it must be available on the configuration database as well as on the data source (local or warehouse). 
        /// The data domain must support containers to return data, otherwise an empty set will be returned.
        /// </summary>
        string FileListCommandName { get; }

        /// <summary>
        /// Name of the container list command to execute for this particular data, this is based on a sql query configuration
        /// so it must be available on the configuration database as well as on the data source (local or warehouse). 
        /// The data domain must support containers to return data, otherwise an empty set will be returned.
        /// </summary>
        string ContainerListCommandName { get; }

        /// <summary>
        /// Name of the container list command to execute for a particular export command, this is based on a sql query configuration
        /// so it must be available on the configuration database as well as on the data source (local or warehouse). 
        /// It must have the classification token  injected into it for it to return anything.  The data domain must support containers
        /// to return data. Otherwise an empty set will be returned.
        /// </summary>
        string ContainerListExportCommandName { get; }

        /// <summary>
        /// Name of the file action data command to execute for this particular data source, this is based on a sql query config
        /// so it must be available on the configuration database as well as on the data source (local or warehouse).
        /// </summary>
        string FileActionDataCommandName { get; }

        /// <summary>
        /// Name of the datatable command to execute for this particular data source, this is based on a database command configuration
        /// so it should be available on the configuration database as well as the data source (local or warehouse).
        /// </summary>
        string DataTableCommandName { get; }

        /// <summary>
        /// Prepares the supplied command for execution as the SnapshotCommand.
        /// </summary>
        void InitCommand(IDbCommand command);

        /// <summary>
        /// Prepares the supplied command for execution as the FileListCommand.
        /// </summary>
        /// <param name="command">Command to initialize</param>
        /// <param name="request">IDataRequest specifying any applicable filters</param>
        IDbDataParameter InitFileListCommand(IDbCommand command, IDataRequest request);

        /// <summary>
        /// Prepares the supplied command for execution as the ContainerListCommand.
        /// </summary>
        /// <param name="command">Command to initialize</param>
        /// <param name="request">IDataRequest specifying any applicable filters</param>
        IDbDataParameter InitContainerListCommand(IDbCommand command, IDataRequest request);

        /// <summary>
        /// Prepares the supplied command for execution to cache the results of one or more report selections.
        /// The command is assumed to be a snapshot command file with report selection parameters which may
        /// express filters and aggregated columns.
        /// </summary>
        /// <param name="command">Command to initialize</param>
        /// <param name="reportSelections">Selection of reports to include the cache results for.</param>
        void InitReportCacheCommands(IDbCommand command, int[] reportSelections = null);

        /// <summary>
        /// Prepares the supplied command for execution as the DataTableCommand.
        /// </summary>
        /// <param name="command">Command to initialize</param>
        void InitDataTableCommand(IDbCommand command);

        /// <summary>
        /// Retrieves a data domain operation that will function as the snapshot export for
        /// the advanced report.  This operation consolidate the DataTableCommand and FileListCommand.
        /// Returns null if no export operation available for report.
        /// </summary>
        /// <returns>Data domain query operation to use as report export.</returns>
        ICommandProvider GetExportCommandProvider();
        
        /// <summary>
        /// Maps the current result in the given IDataReader to a ReportDataTable
        /// </summary>
        /// <param name="reader">IDataReader that is currently pointed at the latest record retrieved from the data store</param>
        /// <returns>ReportDataTable instance</returns>
        ReportDataTable MapDataTable(IDataReader reader);

        /// <summary>
        /// Prepares the supplied command for execution as the container export.  This requires two
        /// parameters: An injected list of the file classification tokens that this class uses, and
        /// separate parameters for the first result and last result of the result set to export.
        /// </summary>
        /// <param name="command">Command to initialize</param>
        void InitContainerExportCommand(IDbCommand command);
    }
}
