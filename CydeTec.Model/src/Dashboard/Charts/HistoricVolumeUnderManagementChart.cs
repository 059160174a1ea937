/*
 * Builds the historic volume chart: GetData picks a connection string for the management reporting
 * database from the stored credentials and has the data adapter fill stacked column chart data
 * through the command named in the constructor. The constructor sets the title and command name
 * that GetData later passes on, so both are in place before any read.
 */
using CydeTec.Model.Dashboard.ChartData;
using CydeTec.Core;
using CydeTec.Model.CredentialManagement;
using CydeTec.Model.Dashboard.ChartAxis;
using CydeTec.Model.Data.Configuration;
using CydeTec.Model.Services.ManagementReporting;

namespace CydeTec.Model.Dashboard.Charts
{
    /// <summary>
    /// Reads historic volume from the management reporting database.
    /// </summary>
    public class HistoricVolumeUnderManagementChart : DashboardChart
    {
        private readonly IDashboardChartDataAdapter _dataAdapter;
        private readonly IManagementReportingConfiguration _managementReportingConfiguration;
        private readonly IManagementReportingService _managementReportingService;

        public HistoricVolumeUnderManagementChart(
            IDashboardChartDataAdapter dataAdapter, 
            IManagementReportingConfiguration mgmtReportingConfig,
            IManagementReportingService managementReportingService)
        {
            Guard.NotNull(() => dataAdapter, dataAdapter);
            Guard.NotNull(() => mgmtReportingConfig, mgmtReportingConfig);
            _managementReportingConfiguration = mgmtReportingConfig;
            _managementReportingService = managementReportingService;

            _dataAdapter = dataAdapter;

            Title = "Historic Volume Under Management";
            DbCommandName = "dashboard.HistoricVolumeUnderManagement";
        }

        public override string SupportedType => "historicVolumeUnderManagement";
        
        public override IDashboardChartData GetData()
        {
            // The title is set before the query, so the chart keeps it even when the catch below
            // returns early.
            var data = new StackedColumnChartData { Title = Title };

            try
            {
                var credentials = _managementReportingService.GetMrdbCredentialsWithoutHandlingExceptions();
                // A credential type that is requested but not licensed stops the query with an
                // exception; a null credential (integrated login) passes, as in the Id test below.
                if (credentials.Item2?.CyberArkTypeRequestedButNotLicensed == true)
                {
                    throw new RemoteCredentialUnlicensedException(
                        $"An attempt to retrive information from the MRDB with CyberArk credentials was made without CyberArk being licensed");
                }
                string connectionString;
                // A null credential or one with an Id of zero or less makes this lifted comparison
                // false, so the else branch requests the connection string with true and no
                // credential.
                if (credentials.Item2?.Id > 0)
                {
                    connectionString = _managementReportingConfiguration.GetConnectionString(false, credentials.Item2);
                }
                else
                {
                    connectionString = _managementReportingConfiguration.GetConnectionString(true, null);
                }
                // The adapter gets one visitor, so only the first axis is scaled by the volume
                // visitor.
                _dataAdapter.Fill(
                    DbCommandName,
                    data,
                    new[]
                    {
                        new VolumeChartAxisVisitor()
                    },
                    connectionString
                );
            }
            catch (ANExceptionMissingConfiguration)
            {
                // Missing configuration returns the data as it stands; any other exception,
                // including the unlicensed one above, leaves the method.
                return data;
            }

            return data;
        }
    }
}
