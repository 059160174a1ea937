/*
 * Holds the string keys used to look up settings such as thread limits, reskim and reanalysis
 * switches, file patterns and summary size.
 */
namespace CydeTec.Model.Configuration
{
    public static class SettingsStrings
    {
        /// <summary>
        /// These are const, so their values are compiled into callers, and changing one means
        /// rebuilding those callers.
        /// </summary>
        public const string IncludeAdminShares = "INCLUDE_ADMIN_SHARES";
        public const string MaxThreads = "MAX_THREADS";
        public const string MaxSkimThreads = "MAX_SKIM_THREADS";
        public const string AnalyseArchives = "ANALYSE_ARCHIVES";
        public const string IgnoreLocations = "IGNORE_LOCATIONS";
        public const string AlwaysReskim = "ALWAYS_RESKIM";
        public const string PreserveAccessDate = "PRESERVE_ACCESS_DATE";
        public const string AlwaysReanalyse = "ALWAYS_REANALYSE";
        public const string RetrieveFileOwner = "RETRIEVE_FILE_OWNER";
        public const string EnableThematicAnalysis = "ENABLE_THEMATIC_ANALYSIS";
        /// <summary>
        /// The key text is shortened and differs from the member name, so lookups rely on the
        /// string and not on the name.
        /// </summary>
        public const string EnableContentDuplicateAnalysis = "ENABLE_CONTENT_DUPE_ANALYSIS";
        /// <summary>
        /// The key says FILTER while the member says Rules; the string is what gets matched.
        /// </summary>
        public const string IgnoreConditionalRules = "IGNORE_CONDITIONAL_FILTER";
        public const string FileCacheLocation = "FILE_CACHE_LOCATION";
        public const string IgnoreFilePatterns = "IGNORE_FILE_PATTERNS";
        public const string SummarySize = "SUMMARY_SIZE";
        /// <summary>
        /// MaxThemes maps to "MAX_NUM_THEMES".
        /// </summary>
        public const string MaxThemes = "MAX_NUM_THEMES";
    }
}
