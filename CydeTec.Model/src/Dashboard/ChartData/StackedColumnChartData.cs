/*
 * A stacked chart whose type is the lower-cased stacked-column description; reading is inherited
 * unchanged.
 */
using CydeTec.Core.Utilities;

namespace CydeTec.Model.Dashboard.ChartData
{
    public class StackedColumnChartData : StackedChartData
    {
        public StackedColumnChartData()
        {
            ChartType = ChartTypes.StackedColumn.GetDescription().ToLower();
        }
    }
}
