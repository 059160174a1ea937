/*
 * Labels a file-count axis. The series name and the axis title are both "Total" followed by the
 * type's description, the tooltip appends the description in lower case, and counts pass through
 * unscaled.
 */
using System;
using CydeTec.Core.Utilities;
using CydeTec.Model.Dashboard.ChartData;

namespace CydeTec.Model.Dashboard.ChartAxis
{
    public class FileCountChartAxisVisitor : IChartAxisVisitor
    {
        public ChartAxisType SupportedType => ChartAxisType.FileCount;

        /// <summary>
        /// File counts need no unit, so there is nothing to set up.
        /// </summary>
        public void Initialize(DashboardChartData chartData, long maximumValue)
        {
        }

        public string GetSeriesName(string name = null)
        {
            return GetAxisTitle();
        }

        public string GetAxisTitle()
        {
            return $"Total {SupportedType.GetDescription()}";
        }

        public DashboardChartTooltip GetTooltip()
        {
            return new DashboardChartTooltip()
            {
                ValueSuffix = $" {SupportedType.GetDescription().ToLower()}"
            };
        }

        public decimal ConvertValue(long original)
        {
            return Convert.ToDecimal(original);
        }
    }
}
