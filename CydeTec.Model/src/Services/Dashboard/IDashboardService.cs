using CydeTec.Model.Dashboard;
using CydeTec.Model.Reporting;
using System.Collections.Generic;

namespace CydeTec.Model.Services.Dashboard
{
    /// <summary>
    /// Defines the contract for a service which retrieves dashboard data from the data repository.
    /// </summary>
    public interface IDashboardService
    {
        /// <summary>
        /// Retrieves the list of widgets that must be displayed on the dashboard.
        /// </summary>
        /// <returns></returns>
        IEnumerable<IDashboardWidget> GetWidgets();

        /// <summary>
        /// Retrieves the model for the specified dashboard report.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        DashboardReport GetDashboardReport(string key);
    }
}
