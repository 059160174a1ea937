/*
 * Holds the file count and total size for one location in a management report, in a form Json.NET
 * can serialise. JsonProperty maps each property to a camelCase JSON name. The internal
 * constructor leaves filling it to ManagementReportLocationStatisticsBuilder.
 */
using Newtonsoft.Json;

namespace CydeTec.Model.Scheduling
{
    [JsonObject]
    public class ManagementReportLocationStatistics
    {
        internal ManagementReportLocationStatistics()
        { }

        /// <summary>
        /// Holds the event as text, as produced by the builder's ToString call.
        /// </summary>
        [JsonProperty("managementReportEvent")]
        public string ManagementReportEvent { get; set; }
        
        [JsonProperty("connector")]
        public string Connector { get; set; }
        
        [JsonProperty("server")]
        public string Server { get; set; }

        [JsonProperty("locationPath")]
        public string LocationPath { get; set; }

        [JsonProperty("locationId")]
        public int LocationId { get; set; }

        [JsonProperty("totalFiles")]
        public int TotalFiles { get; set; }

        /// <summary>
        /// long, so byte totals above int range fit.
        /// </summary>
        [JsonProperty("totalSize")]
        public long TotalSize { get; set; }

        [JsonProperty("reportType")]
        public string ReportType { get; set; }

        [JsonProperty("actionSelection")]
        public string ActionSelection { get; set; }

        [JsonProperty("selectedValue")]
        public bool SelectedValue { get; set; }

        [JsonProperty("storageTier")]
        public string StorageTier { get; set; }

        /// <summary>
        /// Nullable, so a location with no tier cost keeps null rather than zero.
        /// </summary>
        [JsonProperty("storageTierCost")]
        public decimal? StorageTierCost { get; set; }
    }
}
