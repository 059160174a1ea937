using System.ComponentModel;

namespace CydeTec.Model.Reporting
{
    /// <summary>
    /// No explicit values are given, so each member's number follows its position. Reordering or
    /// inserting members changes any value already stored as a number.
    /// </summary>
    public enum ReportCacheStatus
    {
        /// <summary>
        /// Uninitialised
        /// </summary>
        Uninitialized,

        /// <summary>
        /// Not Cached
        /// </summary>
        [Description("Not Cached")]
        NotCached,

        /// <summary>
        /// Processing
        /// </summary>
        Processing,

        /// <summary>
        /// Cached
        /// </summary>
        Cached,

        /// <summary>
        /// Error
        /// </summary>
        Error,

        /// <summary>
        /// Empty
        /// </summary>
        Empty
    }
}
