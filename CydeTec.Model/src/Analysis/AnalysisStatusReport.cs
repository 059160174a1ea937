using CydeTec.Model.Scheduling;
using System.Collections.Generic;

namespace CydeTec.Model.Analysis
{
    /// <summary>
    /// Holds the folder, file and analysis status counts for a scheduler work item. It is made only
    /// through AnalysisStatusReportBuilder.
    /// </summary>
    public class AnalysisStatusReport : ISchedulerWorkItemDetailsReport
    {
        internal AnalysisStatusReport()
        { }

        /// <summary>
        /// Gets and sets the statistics for how a task was performed
        /// </summary>
        public IEnumerable<RetrievalStatistic> FolderRetrievalStatistics { get; set; }

        /// <summary>
        /// Gets and sets the statistics for how a task was performed
        /// </summary>
        public IEnumerable<RetrievalStatistic> FileRetrievalStatistics { get; set; }

        /// <summary>
        /// Gets and sets the statistics for how a task was performed
        /// </summary>
        public IEnumerable<AnalysisStatistic> AnalysisStatistics { get; set; }
    }
}
