/*
 * Chart registered under areasOfInterestProfile. GetData runs the dashboard.AreasOfInterestProfile
 * command through the adapter into stacked-bar data, with a single volume visitor for the axis.
 */
using CydeTec.Model.Dashboard.ChartData;
using CydeTec.Core;
using CydeTec.Model.Dashboard.ChartAxis;

namespace CydeTec.Model.Dashboard.Charts
{
    public class AreasOfInterestProfileChart : DashboardChart
    {
        private readonly IDashboardChartDataAdapter _dataAdapter;

        public AreasOfInterestProfileChart(IDashboardChartDataAdapter dataAdapter)
        {
            Guard.NotNull(() => dataAdapter, dataAdapter);
            _dataAdapter = dataAdapter;

            Title = "Largest Areas of Interest Profile";
            DbCommandName = "dashboard.AreasOfInterestProfile";
        }

        /// <summary>
        /// Lookup key for the factory; it must differ from every other registered chart's key, or
        /// DashboardChartFactory's constructor throws.
        /// </summary>
        public override string SupportedType => "areasOfInterestProfile";
        public override IDashboardChartData GetData()
        {            
            var data = new StackedBarChartData { Title = Title };

            _dataAdapter.Fill(
                DbCommandName,
                data,
                new[]
                {
                    new VolumeChartAxisVisitor()
                });

            return data;
        }
    }
}
