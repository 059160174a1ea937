/*
 * Builds ContainerStatistics records, either from counts and dates supplied for one container or
 * by folding many records into a single Aoi-level record. Build checks its counters and derives
 * IsSkimmed from the retrieval status. BuildAoiStatistics walks the inputs once.
 * MergeBaseStatistics sums counters and widens date ranges on one shared aggregate.
 * MergeCalculatedFieldStatistics merges per-field results into a dictionary keyed by FieldId,
 * which finally becomes the aggregate's CalculatedFieldStatistics. Within this file every
 * ContainerFieldResult is created by BuildContainerFieldResult, so merged copies pass the same
 * argument checks as directly built ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CydeTec.Core;
using CydeTec.Core.Utilities;

namespace CydeTec.Model.Analysis
{
    /// <summary>
    /// Constructs Container Statistics and Container Field Results 
    /// </summary>
    public static class ContainerStatisticsBuilder
    {
        /// <summary>
        /// Every parameter except ids has a default, so callers can name only the values they know.
        /// Omitted counters start at zero, dates at null and the status at NotStarted.
        /// </summary>
        public static ContainerStatistics Build(IEnumerable<int> ids, long totalSize = 0L,
            int totalFiles = 0, int totalFolders = 0, long totalArchiveSize = 0L,
            int archives = 0, int archivedFiles = 0, int archivedFolders = 0, int emptyFolderCount = 0,
            int inaccessibleFolderCount = 0,
            DateTime? oldestDateModified = null, DateTime? newestDateModified = null,
            DateTime? oldestDateCreated = null, DateTime? newestDateCreated = null,
            DateTime? oldestDateAccessed = null, DateTime? newestDateAccessed = null,
            RetrievalStatus retrievalStatus = RetrievalStatus.NotStarted, int skimmedCount = 0, 
            int analysisFileCount = 0, int analysisErrorCount = 0, int analysisExcludedCount = 0)
        {
            // Each counter and size goes through Guard.ArgumentNegative before anything is built.
            // The ids and the dates are not checked here.
            Guard.ArgumentNegative(totalSize, "totalSize");
            Guard.ArgumentNegative(totalFiles, "totalFiles");
            Guard.ArgumentNegative(totalFolders, "totalFolders");
            Guard.ArgumentNegative(totalArchiveSize, "totalArchiveSize");
            Guard.ArgumentNegative(archives, "archives");
            Guard.ArgumentNegative(archivedFiles, "archivedFiles");
            Guard.ArgumentNegative(archivedFolders, "archivedFolders");
            Guard.ArgumentNegative(emptyFolderCount, "emptyFolderCount");
            Guard.ArgumentNegative(inaccessibleFolderCount, "inaccessibleFolderCount");
            Guard.ArgumentNegative(skimmedCount, "skimmedCount");
            Guard.ArgumentNegative(analysisFileCount, "analysisFileCount");
            Guard.ArgumentNegative(analysisErrorCount, "analysisErrorCount");
            Guard.ArgumentNegative(analysisExcludedCount, "analysisExcludedCount");

            // IsSkimmed is true only when the status is neither Completed nor CompletedWithWarning
            // and sits below Analysing in the enum's underlying order. Any status at or after
            // Analysing, or either completed value, yields false.
            bool isSkimmed = retrievalStatus != RetrievalStatus.CompletedWithWarning 
                            && retrievalStatus != RetrievalStatus.Completed
                            && retrievalStatus < RetrievalStatus.Analysing;

            return new ContainerStatistics(ids)
            {
                TotalSize = totalSize,
                TotalFolders = totalFolders,
                TotalFiles = totalFiles,
                TotalArchiveSize = totalArchiveSize,
                TotalFoldersArchive = archivedFolders,
                TotalFilesArchive = archivedFiles,
                ExtractedArchives = archives,
                EmptyFolders = emptyFolderCount,
                InaccessibleFolders = inaccessibleFolderCount,
                OldestDateModified = oldestDateModified,
                NewestDateModified = newestDateModified,
                OldestDateCreated = oldestDateCreated,
                NewestDateCreated = newestDateCreated,
                OldestDateAccessed = oldestDateAccessed,
                NewestDateAccessed = newestDateAccessed,
                IsSkimmed = isSkimmed,
                SkimmedCount = skimmedCount,
                AnalysisFileCount = analysisFileCount,
                AnalysisErrorCount = analysisErrorCount,
                AnalysisExcludedCount = analysisExcludedCount
            };
        }

        /// <summary>
        /// Creates an Aoi level Container Statistics record.
        /// This is an aggregation of all achive and Aoi level container statistics data
        /// </summary>
        /// <param name="ids">Container Ids</param>
        /// <param name="allStatistics">All archive and container statistics</param>
        public static ContainerStatistics BuildAoiStatistics(IEnumerable<int> ids, IEnumerable<ContainerStatistics> allStatistics)
        {

            // Copy and aggregate Container Statistics and Container Field Results
            var aggregatedStatistics = new ContainerStatistics(ids) {IsSkimmed = true};
            // Field results are accumulated by FieldId in this local dictionary rather than on the
            // aggregate, and are attached only after all inputs are merged.
            var accumulatedStats = new Dictionary<int, ContainerFieldResult>();
            // Null entries are skipped. The aggregate starts with IsSkimmed true, so an empty or
            // all-null input returns zero counters, null dates, no field results and IsSkimmed
            // still true.
            foreach (var containerStatistic in allStatistics.Where(s => s != null))
            {
                MergeBaseStatistics(aggregatedStatistics, containerStatistic);
                MergeCalculatedFieldStatistics(accumulatedStats, containerStatistic);
            }

            // The dictionary's Values collection is assigned directly. Its enumeration order is
            // the dictionary's and is not guaranteed to follow input order.
            aggregatedStatistics.CalculatedFieldStatistics = accumulatedStats.Values;

            return aggregatedStatistics;
        }

        /// <summary>
        /// Merge the container statistic with the accumulated/aggregated statistics
        /// </summary>        
        private static void MergeBaseStatistics(ContainerStatistics aggregatedStatistics,
            ContainerStatistics containerStatistic)
        {
            // Counters and sizes are plain sums. For example, two containers with TotalFiles 120
            // and 30 give an aggregate TotalFiles of 150.
            aggregatedStatistics.TotalSize += containerStatistic.TotalSize;
            aggregatedStatistics.TotalArchiveSize += containerStatistic.TotalArchiveSize;
            aggregatedStatistics.TotalFiles += containerStatistic.TotalFiles;
            aggregatedStatistics.TotalFolders += containerStatistic.TotalFolders;
            aggregatedStatistics.ExtractedArchives += containerStatistic.ExtractedArchives;
            aggregatedStatistics.TotalFilesArchive += containerStatistic.TotalFilesArchive;
            aggregatedStatistics.TotalFoldersArchive += containerStatistic.TotalFoldersArchive;
            aggregatedStatistics.EmptyFolders += containerStatistic.EmptyFolders;
            aggregatedStatistics.InaccessibleFolders += containerStatistic.InaccessibleFolders;
            // Oldest dates are folded pairwise with DateTimeUtilities.Min and newest dates with
            // Max, each against the running value, which starts null on the aggregate.
            aggregatedStatistics.OldestDateModified = DateTimeUtilities.Min(aggregatedStatistics.OldestDateModified, containerStatistic.OldestDateModified);
            aggregatedStatistics.NewestDateModified = DateTimeUtilities.Max(aggregatedStatistics.NewestDateModified, containerStatistic.NewestDateModified);
            aggregatedStatistics.OldestDateCreated = DateTimeUtilities.Min(aggregatedStatistics.OldestDateCreated, containerStatistic.OldestDateCreated);
            aggregatedStatistics.NewestDateCreated = DateTimeUtilities.Max(aggregatedStatistics.NewestDateCreated, containerStatistic.NewestDateCreated);
            aggregatedStatistics.OldestDateAccessed = DateTimeUtilities.Min(aggregatedStatistics.OldestDateAccessed, containerStatistic.OldestDateAccessed);
            aggregatedStatistics.NewestDateAccessed = DateTimeUtilities.Max(aggregatedStatistics.NewestDateAccessed, containerStatistic.NewestDateAccessed);
            if (!containerStatistic.IsSkimmed)
            {
                // If any container is not skimmed, then the aggregated total should not be skimmed either
                aggregatedStatistics.IsSkimmed = false;
            }

            // Skimmed and analysis counts are summed regardless of each input's IsSkimmed flag.
            aggregatedStatistics.SkimmedCount += containerStatistic.SkimmedCount;
            aggregatedStatistics.AnalysisFileCount += containerStatistic.AnalysisFileCount;
            aggregatedStatistics.AnalysisErrorCount += containerStatistic.AnalysisErrorCount;
            aggregatedStatistics.AnalysisExcludedCount += containerStatistic.AnalysisExcludedCount;
        }

        /// <summary>
        /// Merge the container calculated field statistics with the accumulated level Container Field Results.
        /// Merge the totals into the accumualted results where the field Id are the same.
        /// Create a new Container Field Result record for ones which do not already exist.
        /// </summary>        
        private static void MergeCalculatedFieldStatistics(Dictionary<int, ContainerFieldResult> accumulatedStats,
            ContainerStatistics containerStatistic)
        {
            // Assumes CalculatedFieldStatistics is non-null; the ContainerStatistics constructor
            // starts it as an empty list.
            foreach (ContainerFieldResult fieldResult in containerStatistic.CalculatedFieldStatistics)
            {
                // A repeated FieldId adds its file counts to the existing entry. For example,
                // field 7 with 10 total and 3 matching in one container, and 4 and 1 in another,
                // ends with 14 and 4.
                if (accumulatedStats.ContainsKey(fieldResult.FieldId))
                {
                    accumulatedStats[fieldResult.FieldId].TotalFileCount += fieldResult.TotalFileCount;
                    accumulatedStats[fieldResult.FieldId].MatchingFileCount += fieldResult.MatchingFileCount;
                }
                else
                {
                    // The first result seen for a FieldId is copied rather than stored, so later
                    // additions change the copy and leave the input records untouched. That first
                    // record's FieldName and IsForReporting are kept, and those of later records
                    // are ignored.
                    accumulatedStats[fieldResult.FieldId] = BuildContainerFieldResult(
                        fieldResult.FieldId, fieldResult.FieldName,
                        fieldResult.TotalFileCount, fieldResult.MatchingFileCount, fieldResult.IsForReporting);
                }
            }
        }

        /// <summary>
        /// Constructs a Container Field Result record to hold any calculated field results which have been configured.
        /// </summary>        
        public static ContainerFieldResult BuildContainerFieldResult(int fieldId, string fieldName, int totalFiles, int matchingFiles, bool isForReporting)
        {
            // fieldId must pass ArgumentNotGreaterThanZero, fieldName must be non-empty, and both
            // counts must be non-negative. The same checks apply when merging copies a field
            // result.
            Guard.ArgumentNotGreaterThanZero(fieldId, "fieldId");
            Guard.ArgumentNullOrEmpty(fieldName, "fieldName");
            Guard.ArgumentNegative(totalFiles, "totalFiles");
            Guard.ArgumentNegative(matchingFiles, "matchingFiles");

            return new ContainerFieldResult()
            {
                FieldId = fieldId,
                FieldName = fieldName,
                TotalFileCount = totalFiles,
                MatchingFileCount = matchingFiles,
                IsForReporting = isForReporting
            };
        }
    }

    /// <summary>
    /// Plain mutable record of folder, file, archive, date and analysis totals for the containers
    /// listed in Ids. Every property has a public setter, which the merge code relies on to
    /// accumulate in place.
    /// </summary>
    public class ContainerStatistics
    {
        /// <summary>
        /// Creates a container statistics object with the specified folder Id
        /// </summary>
        internal ContainerStatistics(IEnumerable<int> ids)
        {
            // ids is stored as given, not copied, so a lazily evaluated sequence is enumerated
            // again on each read.
            Ids = ids;
            // Starting with an empty list lets MergeCalculatedFieldStatistics enumerate a fresh
            // record without a null check.
            CalculatedFieldStatistics = new List<ContainerFieldResult>();
        }

        public IEnumerable<int> Ids { get; set; }
        public int TotalFolders { get; set; }
        public int ExtractedArchives { get; set; }
        public int TotalFoldersArchive { get; set; }
        public int TotalFilesArchive { get; set; }
        public int TotalFiles { get; set; }
        public long TotalSize { get; set; }

        public long TotalArchiveSize { get; set; }
        public int EmptyFolders { get; set; }
        public int InaccessibleFolders { get; set; }
        public DateTime? OldestDateModified { get; set; }
        public DateTime? NewestDateModified { get; set; }
        public DateTime? OldestDateCreated { get; set; }
        public DateTime? NewestDateCreated { get; set; }
        public DateTime? OldestDateAccessed { get; set; }
        public DateTime? NewestDateAccessed { get; set; }
        /// <summary>
        /// Set by Build from the retrieval status. In an aggregate it is true only when every
        /// merged input was skimmed.
        /// </summary>
        public bool IsSkimmed { get; set; }
        public int AnalysisFileCount { get; set; }
        public int AnalysisErrorCount { get; set; }
        public int AnalysisExcludedCount { get; set; }
        public int SkimmedCount { get; set; }
        /// <summary>
        /// Per-field total and matching file counts. After BuildAoiStatistics it holds at most one
        /// entry per FieldId.
        /// </summary>
        public IEnumerable<ContainerFieldResult> CalculatedFieldStatistics { get; set; }
    }
}
