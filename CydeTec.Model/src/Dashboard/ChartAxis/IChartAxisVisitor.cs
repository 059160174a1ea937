/*
 * Defines the chart axis kinds and a visitor for each kind. A visitor is initialized with chart
 * data and a maximum value, then supplies series names, the axis title, the tooltip and converted
 * values.
 */
using CydeTec.Model.Dashboard.ChartData;

namespace CydeTec.Model.Dashboard.ChartAxis
{
    public enum ChartAxisType
    {
        NotInitialized,
        Cost,

        /// <summary>
        /// The Description makes FileCount display as "Files".
        /// </summary>
        [System.ComponentModel.Description("Files")]
        FileCount,
        Volume,
        
        [System.ComponentModel.Description("Cumulative Volume")]
        CumalutiveVolume,
    }

    public interface IChartAxisVisitor
    {
        ChartAxisType SupportedType { get; }
        void Initialize(DashboardChartData chartData, long maximumValue);
        string GetSeriesName(string name = null);
        string GetAxisTitle();
        DashboardChartTooltip GetTooltip();
        /// <summary>
        /// Turns a raw long into the decimal used for the axis.
        /// </summary>
        decimal ConvertValue(long original);
    }
}
