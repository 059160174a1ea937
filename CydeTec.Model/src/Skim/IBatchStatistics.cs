using System;
using CydeTec.Core.Performance;

namespace CydeTec.Model.Skim
{
    /// <summary>
    /// Timings for one batch. It adds the database flush time so flush cost can be separated from
    /// total batch time.
    /// </summary>
    public interface IBatchStatistics : ITimedPerformanceStatistics
    {
        /// <summary>
        ///     Gets or sets the db flush execution time.
        /// </summary>
        /// <value>
        ///     The db flush execution time.
        /// </value>
        TimeSpan DbFlushTime { get; set; }
    }
}
