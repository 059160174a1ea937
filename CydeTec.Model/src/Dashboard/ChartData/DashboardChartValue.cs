/*
 * A single named point, a label with a decimal Y, used in pie series.
 */
namespace CydeTec.Model.Dashboard.ChartData
{
    public class DashboardChartValue
    {
        public string Name { get; set; }
        public decimal Y { get; set; }
    }
}
