/*
 * Holds one plotted series: its chart type, name, colour, the y axis it uses (0 or 1 in the charts
 * here), its tooltip and its values in category order.
 */
using System.Collections;
using System.Collections.Generic;

namespace CydeTec.Model.Dashboard.ChartData
{
    public class DashboardChartSeries
    {
        public string Type { get; set; }
        public string Name { get; set; }

        public string Color { get; set; }
        public int YAxis { get; set; }
        public DashboardChartTooltip Tooltip { get; set; }

        public IList<decimal> Data { get; set; }
    }
}
