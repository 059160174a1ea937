/*
 * Chart keyed topNLargeExtensions that fills column and line data from the
 * dashboard.TopNLargeExtensions command with two visitors.
 */
using CydeTec.Model.Dashboard.ChartData;
using CydeTec.Core;
using CydeTec.Model.Dashboard.ChartAxis;

namespace CydeTec.Model.Dashboard.Charts
{
    public class TopNLargeExtensionsChart : DashboardChart
    {
        private readonly IDashboardChartDataAdapter _dataAdapter;

        public TopNLargeExtensionsChart(IDashboardChartDataAdapter dataAdapter)
        {
            Guard.NotNull(() => dataAdapter, dataAdapter);
            _dataAdapter = dataAdapter;

            Title = "Largest File Extensions";
            DbCommandName = "dashboard.TopNLargeExtensions";
        }

        public override string SupportedType => "topNLargeExtensions";
        public override IDashboardChartData GetData()
        {        
            var data = new ColumnAndLineChartData { Title = Title };

            // The file count visitor is passed ahead of the volume visitor, and the data object
            // receives them in that order.
            _dataAdapter.Fill(
                DbCommandName,
                data,
                new IChartAxisVisitor[]
                {
                    new FileCountChartAxisVisitor(),
                    new VolumeChartAxisVisitor()
                }
            );

            return data;
        }
    }
}
