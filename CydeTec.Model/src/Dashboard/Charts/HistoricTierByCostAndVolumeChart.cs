/*
 * Chart keyed historicTierByCostAndVolume that fills stacked column and area data from its
 * command. The command runs against a connection string chosen from the management reporting
 * credentials, with a volume visitor followed by a cost visitor. When the configuration is
 * missing, the exception is caught and the data is returned with only its title set.
 */
using CydeTec.Model.Dashboard.ChartData;
using CydeTec.Core;
using CydeTec.Model.CredentialManagement;
using CydeTec.Model.Dashboard.ChartAxis;
using CydeTec.Model.Data.Configuration;
using CydeTec.Model.Services.Core;
using CydeTec.Model.Services.ManagementReporting;

namespace CydeTec.Model.Dashboard.Charts
{
    public class HistoricTierByCostAndVolumeChart : DashboardChart
    {
        private readonly IDashboardChartDataAdapter _dataAdapter;
        /// <summary>
        /// Handed to a new cost visitor on each GetData call.
        /// </summary>
        private readonly ICurrencyService _currencyService;
        private readonly IManagementReportingConfiguration _managementReportingConfiguration;
        private readonly IManagementReportingService _managementReportingService;

        public HistoricTierByCostAndVolumeChart(
            IDashboardChartDataAdapter dataAdapter,
            ICurrencyService currencyService,
            IManagementReportingConfiguration mgmtReportingConfig,
            IManagementReportingService managementReportingService)
        {
            Guard.NotNull(() => dataAdapter, dataAdapter);
            Guard.NotNull(() => currencyService, currencyService);
            Guard.NotNull(() => mgmtReportingConfig, mgmtReportingConfig);
            _dataAdapter = dataAdapter;
            _currencyService = currencyService;
            _managementReportingConfiguration = mgmtReportingConfig;
            _managementReportingService = managementReportingService;

            Title = "Historic Tiers By Cost and Volume";
            DbCommandName = "dashboard.HistoricTiersByCostAndVolume";
        }

        public override string SupportedType => "historicTierByCostAndVolume";
        
        public override IDashboardChartData GetData()
        {
            // Created before the try block so the catch can still return it.
            var data = new StackedColumnAndAreaChartData { Title = Title };
            try
            {
                var credentials = _managementReportingService.GetMrdbCredentialsWithoutHandlingExceptions();
                string connectionString;
                // Item2?.Id is null when Item2 is null, and a null compared with > 0 is false, so
                // both a null Item2 and an Id of 0 take the else branch.
                if (credentials.Item2?.Id > 0)
                {
                    connectionString = _managementReportingConfiguration.GetConnectionString(false, credentials.Item2);
                }
                else
                {
                    connectionString = _managementReportingConfiguration.GetConnectionString(true, null);
                }
                // Unlike the other charts, this one passes the connection string to the adapter
                // explicitly.
                _dataAdapter.Fill(
                    DbCommandName,
                    data,
                    new IChartAxisVisitor[]
                    {
                        new VolumeChartAxisVisitor(),
                        new CostChartAxisVisitor(_currencyService)
                    },
                    connectionString
                );
            }
            catch (ANExceptionMissingConfiguration)
            {
                // Only this exception type is absorbed; any other propagates to the caller.
                return data;
            }

            return data;
        }
    }
}
