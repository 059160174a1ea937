/*
 * Defines the RetrievalStatistic and AnalysisStatistic count records, and
 * AnalysisStatusReportBuilder, which groups them into an AnalysisStatusReport. The records have
 * internal constructors, so outside this assembly the Build overloads are how they get created.
 * Each overload runs its Guard checks before it constructs anything.
 */
using System;
using System.Collections.Generic;
using CydeTec.Core;

namespace CydeTec.Model.Analysis
{
    /// <summary>
    /// Pairs a RetrievalStatus with the number of items that have it.
    /// </summary>
    public class RetrievalStatistic
    {
        internal RetrievalStatistic()
        { }

        /// <summary>
        /// The retrieval status this statistic is for.
        /// </summary>
        public RetrievalStatus Status { get; set; }

        /// <summary>
        /// The total number retrieved with the <see cref="Status"/>.
        /// </summary>
        public int Total { get; set; }
    }

    /// <summary>
    /// Like RetrievalStatistic, but also records which AnalysisType the count belongs to.
    /// </summary>
    public class AnalysisStatistic
    {
        internal AnalysisStatistic()
        { }

        /// <summary>
        /// The analysis type this statistic is for
        /// </summary>
        public AnalysisType Type { get; set; }

        /// <summary>
        /// The analysis status this statistic is for.
        /// </summary>
        public AnalysisStatus Status { get; set; }

        /// <summary>
        /// The total number retrieved with the <see cref="Status"/>
        /// </summary>
        public int Total { get; set; }
    }
}

namespace CydeTec.Model.Analysis
{
    public static class AnalysisStatusReportBuilder
    {
        /// <summary>
        /// The three sequences are checked for null first and then stored on the report as passed.
        /// </summary>
        public static AnalysisStatusReport Build(IEnumerable<RetrievalStatistic> folderRetrivalStats,
            IEnumerable<RetrievalStatistic> fileRetrivalStats, IEnumerable<AnalysisStatistic> analysisStats)
        {
            Guard.ArgumentNull(folderRetrivalStats, "folderRetrivalStats");
            Guard.ArgumentNull(fileRetrivalStats, "fileRetrivalStats");
            Guard.ArgumentNull(analysisStats, "analysisStats");

            return new AnalysisStatusReport
            {
                FolderRetrievalStatistics = folderRetrivalStats,
                FileRetrievalStatistics = fileRetrivalStats,
                AnalysisStatistics = analysisStats
            };
        }

        public static RetrievalStatistic Build(RetrievalStatus status, int total)
        {
            // The status enum is cast to its int value so that it goes through the same guard as
            // total.
            Guard.ArgumentNotGreaterThanZero((int)status, "status");
            Guard.ArgumentNotGreaterThanZero(total, "total");

            return new RetrievalStatistic
            {
                Status = status,
                Total = total
            };
        }

        public static AnalysisStatistic Build(AnalysisType type, AnalysisStatus status, int total)
        {
            // type is checked for null, then status and total go through the same guard used for
            // retrieval statistics.
            Guard.ArgumentNull(type, "type");
            Guard.ArgumentNotGreaterThanZero((int)status, "status");
            Guard.ArgumentNotGreaterThanZero(total, "total");

            return new AnalysisStatistic
            {
                Type = type,
                Status = status,
                Total = total
            };
        }
    }
}
