using CydeTec.Model.Dashboard;

namespace CydeTec.Model.Data.Dashboard
{
    /// <summary>
    /// Reports are looked up by a string key, not an integer id.
    /// </summary>
    public interface IDashboardRepository
    {
        /// <summary>
        /// Gets a dashboard report
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        DashboardReport GetDashboardReport(string key);
    }
}
