/*
 * Base for dashboard charts: subclasses supply the lookup key, title, command name and a
 * synchronous GetData, which GetDataAsync runs on the thread pool.
 */
using System.Threading.Tasks;
using CydeTec.Model.Dashboard.ChartData;
using CydeTec.Model.Dashboard.ChartAxis;

namespace CydeTec.Model.Dashboard.Charts
{
    public abstract class DashboardChart : IDashboardChart
    {
        protected const string DbConnectionName = "CydeTecConnStr";

        public abstract string SupportedType { get; }
        public abstract IDashboardChartData GetData();
        protected string Title { get; set; }
        protected string DbCommandName { get; set; }
        
        public virtual Task<IDashboardChartData> GetDataAsync()
        {
            // Exceptions thrown by GetData surface through the returned task.
            return Task.Run(() => GetData());
        }
    }
}
