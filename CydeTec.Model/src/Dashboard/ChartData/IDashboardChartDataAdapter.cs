/*
 * Fills chart data by running a named command, optionally against a given connection string and
 * through axis visitors.
 */
using System.Collections.Generic;
using CydeTec.Model.Dashboard.ChartAxis;

namespace CydeTec.Model.Dashboard.ChartData
{
    public interface IDashboardChartDataAdapter
    {
        void Fill(string commandName, IDashboardChartData chartData, IEnumerable<IChartAxisVisitor> visitors = null, string connectionString = null);
    }
}
