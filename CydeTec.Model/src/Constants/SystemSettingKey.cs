/*
 * Gathers the string keys used to look up system settings, so every caller spells each key the
 * same way.
 */
namespace CydeTec.Model.Constants
{
    public class SystemSettingKey
    {
        public const string ServerAddress = "SERVER_ADDRESS";

        public const string CacheReportData = "CACHE_REPORT_DATA";

        public const string MaxTableCacheEntries = "MAX_DATA_TABLE_CACHE_ENTRIES";

        public const string ImportExportType = "IMPORT_EXPORT_TYPE";
    }
}
