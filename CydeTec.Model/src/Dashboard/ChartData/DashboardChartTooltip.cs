/*
 * Carries the value suffix text for a chart series tooltip.
 */
namespace CydeTec.Model.Dashboard.ChartData
{
    public class DashboardChartTooltip
    {
        public string ValueSuffix { get; set; }
    }
}
