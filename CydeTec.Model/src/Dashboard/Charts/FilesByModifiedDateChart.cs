/*
 * Chart keyed filesByModifiedDate that fills column, line and area data from the
 * dashboard.FilesByModifiedDate command.
 */
using CydeTec.Model.Dashboard.ChartData;
using CydeTec.Core;
using CydeTec.Model.Dashboard.ChartAxis;

namespace CydeTec.Model.Dashboard.Charts
{
    public class FilesByModifiedDateChart : DashboardChart
    {
        private readonly IDashboardChartDataAdapter _dataAdapter;

        public FilesByModifiedDateChart(IDashboardChartDataAdapter dataAdapter)
        {
            Guard.NotNull(() => dataAdapter, dataAdapter);
            _dataAdapter = dataAdapter;

            Title = "File Age Profile (Date Modified)";
            DbCommandName = "dashboard.FilesByModifiedDate";
        }

        public override string SupportedType => "filesByModifiedDate";
        public override IDashboardChartData GetData()
        {            
            var data = new ColumnLineAndAreaChartData { Title = Title };
            
            // As with the created-date chart, cumulative volume feeds the area series and file
            // count feeds the column series on the secondary axis. Volume feeds the line series;
            // order matters.
            _dataAdapter.Fill(
                DbCommandName,
                data,
                new IChartAxisVisitor[]
                {
                    new CumulativeVolumeChartAxisVisitor(),
                    new FileCountChartAxisVisitor(),
                    new VolumeChartAxisVisitor()
                });

            return data;
        }
    }
}
