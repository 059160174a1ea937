using System.Collections.Generic;
using CydeTec.Core.Utilities;

namespace CydeTec.Model.Dashboard.ChartData
{
    public class DashboardPieChart
    {
        public DashboardPieChart()
        {
            // Lowercased so the type name matches what the chart library expects.
            Type = EnumExtensions.GetDescription(ChartTypes.Pie).ToLower();
        }
        public string Name { get; set; }
        public string Type { get; private set; }        // this is a read-only property which reflects the chart type
        public List<object> Data { get; set; }  // this is a list of DashboardChartValue; type is object since the target library requires this
                                                // in order to properly construct the JSON
    }
}
