/*
 * Carries the outcome of an index action as separate collections: existing index locations,
 * indexes overlapping as child or parent, and active, unskimmed, failed, local and imported
 * indexes, plus an imported flag. It holds no logic of its own; callers fill in and read the
 * properties.
 */
using CydeTec.Model.Topology;
using System.Collections.Generic;

namespace CydeTec.Model.Indexing
{
    /// <summary>
    /// Provides a list for indexes related issues and allows them to be reported to the action.
    /// </summary>
    public class IndexActionStatusReport
    {
        /// <summary>
        /// Each collection starts as an empty list, so a new report can be enumerated without null
        /// checks; any setter may replace a list later. HasImported starts false and is set
        /// separately from ImportedIndexes.
        /// </summary>
        public IndexActionStatusReport()
        {
            ExistingIndexLocations = new List<Location>();
            OverlappingChildIndexes = new List<Index>();
            OverlappingParentIndexes = new List<Index>();
            ActiveIndexes = new List<Index>();
            UnskimmedIndexes = new List<Index>();
            FailedIndexes = new List<Index>();
            LocalIndexes = new List<Index>();
            ImportedIndexes = new List<Index>();
        }

        public IEnumerable<Location> ExistingIndexLocations { get; set; }
        public IEnumerable<Index> OverlappingChildIndexes { get; set; }
        public IEnumerable<Index> OverlappingParentIndexes { get; set; }
        public IEnumerable<Index> ActiveIndexes { get; set; }
        public IEnumerable<Index> UnskimmedIndexes { get; set; }
        public IEnumerable<Index> FailedIndexes { get; set; }
        public IEnumerable<Index> LocalIndexes { get; set; }
        public IEnumerable<Index> ImportedIndexes { get; set; }
        public bool HasImported { get; set; }
    }
}
