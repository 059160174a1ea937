/*
 * Chart data that is read from an IDataReader, optionally through axis visitors. It then exposes
 * the chart type, titles, tooltip, categories and dynamic series.
 */
using System.Collections.Generic;
using System.Data;
using CydeTec.Model.Dashboard.ChartAxis;

namespace CydeTec.Model.Dashboard.ChartData
{
    public interface IDashboardChartData
    {
        string ChartType { get; }
        string Title { get; }
        string YAxisTitle { get; }
        DashboardChartTooltip Tooltip { get; }

        IEnumerable<string> Categories { get; }
        IEnumerable<dynamic> Series { get; }

        bool IsEmpty { get; }

        void Read(IDataReader reader, IEnumerable<IChartAxisVisitor> visitors = null);
    }
}
