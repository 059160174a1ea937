/*
 * A stacked chart whose type is the lower-cased stacked-bar description; reading is inherited
 * unchanged.
 */
using CydeTec.Core.Utilities;

namespace CydeTec.Model.Dashboard.ChartData
{
    public class StackedBarChartData : StackedChartData
    {
        public StackedBarChartData()
        {
            ChartType = ChartTypes.StackedBar.GetDescription().ToLower();
        }
    }
}
