/*
 * Chart keyed fileTypesByVolume that fills pie data from the dashboard.FileTypesByVolume command,
 * with one volume visitor scaling the values.
 */
using CydeTec.Model.Dashboard.ChartData;
using CydeTec.Core;
using CydeTec.Model.Dashboard.ChartAxis;

namespace CydeTec.Model.Dashboard.Charts
{
    public class FileTypesByVolumeChart : DashboardChart
    {
        private readonly IDashboardChartDataAdapter _dataAdapter;

        public FileTypesByVolumeChart(IDashboardChartDataAdapter dataAdapter)
        {
            Guard.NotNull(() => dataAdapter, dataAdapter);

            _dataAdapter = dataAdapter;

            Title = "Most Common File Types By Volume";
            DbCommandName = "dashboard.FileTypesByVolume";
        }

        public override string SupportedType => "fileTypesByVolume";
        public override IDashboardChartData GetData()
        {
            // YAxisTitle becomes the name of the single pie series built in PieChartData.Read.
            var data = new PieChartData
            {
                Title = Title, 
                YAxisTitle = "Volume"
            };

            // When the command returns no rows, the pie data gets no series.
            _dataAdapter.Fill(
                DbCommandName,
                data,
                new[]{new VolumeChartAxisVisitor()});

            return data;
        }
    }
}
