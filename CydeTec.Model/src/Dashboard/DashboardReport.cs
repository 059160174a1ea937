/*
 * DashboardReport carries a report's identity, its type and the names of its data service and
 * method. DashboardReportBuilder validates the id, the type and the service names before creating
 * one, and leaves Data unset.
 */
using CydeTec.Core;

namespace CydeTec.Model.Dashboard
{
    public class DashboardReport
    {
        public int Id { get; set; }
        public string Key { get; set; }
        public string Name { get; set; }
        public DashboardReportType ReportType { get; set; }
        public string DataService { get; set; }
        public string DataServiceMethod { get; set; }
        public IDashboardReportData Data { get; set; }
    }

    public static class DashboardReportBuilder
    {
        public static DashboardReport Build(
            int id,
            string key,
            string name,
            DashboardReportType reportType,
            string dataService,
            string dataServiceMethod)
        {
            Guard.ArgumentNotGreaterThanZero(id, nameof(id));
            // The enum is checked through its numeric value, with the same guard as the id.
            Guard.ArgumentNotGreaterThanZero((int)reportType, nameof(reportType));

            Guard.ArgumentNullOrEmpty(dataService, nameof(dataService));
            Guard.ArgumentNullOrEmpty(dataServiceMethod, nameof(dataServiceMethod));

            // Key and name are copied without any check, so either may be null.
            return new DashboardReport
            {
                Id = id,
                DataService = dataService,
                DataServiceMethod = dataServiceMethod,
                Key = key,
                Name = name,
                ReportType = reportType
            };
        }
    }
}
