/*
 * Returns the dashboard chart that matches a type string.
 */
namespace CydeTec.Model.Dashboard.Charts
{
    public interface IDashboardChartFactory
    {
        IDashboardChart Get(string type);
    }
}
