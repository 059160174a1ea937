/*
 * Chart keyed filesByCreatedDate that fills column, line and area data from the
 * dashboard.FilesByCreatedDate command.
 */
using CydeTec.Model.Dashboard.ChartData;
using CydeTec.Core;
using CydeTec.Model.Dashboard.ChartAxis;

namespace CydeTec.Model.Dashboard.Charts
{
    public class FilesByCreatedDateChart : DashboardChart
    {
        private readonly IDashboardChartDataAdapter _dataAdapter;

        public FilesByCreatedDateChart(IDashboardChartDataAdapter dataAdapter)
        {
            Guard.NotNull(() => dataAdapter, dataAdapter);
            _dataAdapter = dataAdapter;

            Title = "File Age Profile (Date Created)";
            DbCommandName = "dashboard.FilesByCreatedDate";
        }

        public override string SupportedType => "filesByCreatedDate";
        public override IDashboardChartData GetData()
        {
            var data = new ColumnLineAndAreaChartData { Title = Title };

            // Visitor order maps to series: cumulative volume drives the area series on the
            // primary axis, and file count drives the column series on the secondary axis. Volume
            // drives the line series, which shares the area's maximum.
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
