/*
 * Copies a management report event and a location's figures into a
 * ManagementReportLocationStatistics and stores the event as its ToString text. No Guard checks
 * are made, so null names and negative counts are kept as given. The optional arguments default to
 * null, and selectedValue defaults to true.
 */
using CydeTec.Core;

namespace CydeTec.Model.Scheduling
{
    public static class ManagementReportLocationStatisticsBuilder
    {
        public static ManagementReportLocationStatistics BuildManagementStatisticsRecord(ManagementReportEvent mrdEvent,
                            string connectorName, int locationId, string locationPath, string serverName, int fileCount, long totalSize,
                            string storageTierName = null, decimal? storageTierCost = null, string reportType = null, string actionSelection = null, 
                            bool selectedValue = true)
        {
            return new ManagementReportLocationStatistics
            {
                ManagementReportEvent = mrdEvent.ToString(),
                LocationId = locationId,
                Connector = connectorName,
                LocationPath = locationPath,
                Server = serverName,
                TotalFiles = fileCount,
                TotalSize = totalSize,
                StorageTier = storageTierName,
                StorageTierCost = storageTierCost,
                ReportType = reportType,
                ActionSelection = actionSelection,
                SelectedValue = selectedValue
            };
        }
    }
}
