/*
 * A chart of one type that returns its data either directly or as a task.
 */
using CydeTec.Model.Dashboard.ChartData;
using System.Threading.Tasks;

namespace CydeTec.Model.Dashboard.Charts
{
    public interface IDashboardChart
    {
        string SupportedType { get; }
        IDashboardChartData GetData();
        Task<IDashboardChartData> GetDataAsync();
    }
}
