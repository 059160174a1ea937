using System.Collections.Generic;
using System.Linq;

namespace CydeTec.Model.Reporting
{
    /// <summary>
    /// Data Table For Hierachical Report Data
    /// </summary>
    public class HierarchicalReportDataTable : ReportDataTable
    {
        // Index for faster searching
        private readonly IDictionary<int, HierarchicalRow> _rows;

        /// <summary>
        /// Initializes a new instance of the <see cref="HierarchicalReportDataTable"/> class.
        /// </summary>
        public HierarchicalReportDataTable()
        {
            // Rows are keyed by id, so each top-level id may appear once and Rows come back in no
            // guaranteed order.
            _rows = new Dictionary<int, HierarchicalRow>();
        }

        /// <summary>
        /// Gets or sets total analytical depth of the hierarchy.
        /// </summary>
        public int TotalDepth { get; set; }

        /// <summary>
        /// Gets or sets max depth at time of fetch. Depth can be controlled reports but is capped at total depth.
        /// </summary>
        public int MaxDepth { get; set; }

        /// <summary>
        /// Gets or sets max score of folders in the results - used for heatmaps.
        /// </summary>
        public int MaxScore { get; set; }

        /// <summary>
        /// Gets the rows.
        /// </summary>
        public override IEnumerable<Row> Rows
        {
            get
            {
               return _rows.Values;
            }
        }

        /// <summary>
        /// Adds a row
        /// </summary>
        /// <param name="id">the id of the source data row</param>
        /// <param name="values">
        /// the values to be shown under the columns defined in the report type 
        /// must have equal number of items as columns
        /// </param>
        /// <param name="aggFileCount">the number of files under this row</param>
        /// <param name="aggSize">
        /// the size for the files under this row, agregated for children
        /// </param>
        /// <param name="aggMatchedFileCount">
        /// the number of files that match the parent criteria provided by the user
        /// </param>
        /// <param name="aggMatchedSize">
        /// the total size of files that match the parent criteria provided by the user
        /// </param>
        /// <param name="parentId">the parent id for hierarchical usage</param>
        /// <param name="aggFolderCount">the number of folders that this rows has aggregated</param>
        /// <param name="localFileCount">the number of files directly under this row only</param>
        /// <param name="localFolderCount">the number of folders directly under this row only</param>
        /// <param name="localFileSize">the total file size dierectly under this row only</param>
        /// <param name="localMatchedFileCount">the number of matched files directly under this row only</param>
        /// <param name="localMatchedSize">the size of matched files directly under this row only</param>
        /// <returns>the row that was added</returns>
        public HierarchicalRow AddRow(int id, IEnumerable<string> values, int aggFileCount, long aggSize, int aggMatchedFileCount, long aggMatchedSize, int parentId, int aggFolderCount, 
            int localFileCount, int localFolderCount, long localFileSize, int localMatchedFileCount, long localMatchedSize)
        {
            // Adds a top-level row; nested rows go through HierarchicalRow.AddChild.
            return AddRow(_rows, id, values, aggFileCount, aggSize, aggMatchedFileCount, aggMatchedSize, parentId, aggFolderCount, localFileCount, localFolderCount, localFileSize, localMatchedFileCount, localMatchedSize);
        }


        private static HierarchicalRow AddRow(
            IDictionary<int, HierarchicalRow> rows, int id, IEnumerable<string> values, int aggFileCount, long aggSize, int aggMatchedFileCount, long aggMatchedSize, int parentId, int aggFolderCount,
            int localFileCount, int localFolderCount, long localFileSize, int localMatchedFileCount, long localMatchedSize)
        {
            // Values are copied into a list; the first value is also used as the path of the
            // synthetic root child.
            var row = new HierarchicalRow(id, values.ToList(), aggFileCount, aggSize, aggMatchedFileCount, aggMatchedSize, parentId, aggFolderCount, localFileCount, localFolderCount, localFileSize, localMatchedFileCount, localMatchedSize);
            // A duplicate id throws and leaves the row out, although the row and its root child
            // were already built.
            rows.Add(id, row);
            return row;
        }

        /// <summary>
        /// A table row
        /// </summary>
        public class HierarchicalRow : Row
        {
            // Index for faster searching
            private readonly IDictionary<int, HierarchicalRow> _children;

            /// <summary>
            /// Counts passed to the base class are the aggregated ones, so FileCount and Size
            /// include all descendants, while the local figures only feed the root child.
            /// </summary>
            internal HierarchicalRow(int id, ICollection<string> values, int aggFileCount, long aggSize, int aggMatchedFileCount, long aggMatchedSize, int parentId, int aggFolderCount, int localFileCount, int localFolderCount, long localFileSize, int localMatchedFileCount, long localMatchedSize)
                :base(id, values, aggFileCount, aggSize)
            {
                ParentId = parentId;
                FolderCount = aggFolderCount;
                MatchedFileCount = aggMatchedFileCount;
                MatchedSize = aggMatchedSize;
                _children = new Dictionary<int, HierarchicalRow>();
                // Values must hold at least one item; ElementAt(0) throws on an empty list before
                // the base guard would be reached only in the base constructor, which runs first
                // and rejects empty values.
                AddRoot(id, values.ElementAt(0), localFileCount, localFolderCount, localFileSize, localMatchedFileCount, localMatchedSize);
            }

            private void AddRoot(int id, string path, int localFileCount, int localFolderCount, long localFileSize, int localMatchedFileCount, long localMatchedSize)
            {
                // Only rows with a positive id get a root child, which also stops the recursion:
                // the root child's own id is -1.
                if (id > 0)
                {
                    // A root child is added only when files sit directly in this folder, so
                    // folders holding only subfolders get none.
                    if (localFileCount > 0 || localFileSize > 0)
                    {
                        // The root child uses id -1 under this row and shows the folder path with
                        // a "* root" label; its aggregated figures equal the local ones because it
                        // has no children. A second call with id -1 on the same row would throw.
                        AddChild(-1, new List<string> { path, "* root" }, localFileCount, localFileSize, localMatchedFileCount, localMatchedSize, id, localFolderCount, localFileCount, localFolderCount, localFileSize, localMatchedFileCount, localMatchedSize);
                    }
                }
            }

            /// <summary>
            /// Gets or sets the id of the parent row.
            /// </summary>
            public int ParentId { get; set; }

            /// <summary>
            /// Gets or sets the number of folders under this row.
            /// </summary>
            public int FolderCount { get; set; }

            /// <summary>
            /// The number of files under this row that do not dissappear when the user drills down on the hierarchy
            /// </summary>
            public int MatchedFileCount { get; set; }

            /// <summary>
            /// The total size of files under this row that do not dissappear when the user drills down on the hierarchy
            /// </summary>
            public long MatchedSize { get; set; }

            /// <summary>
            /// Gets the children.
            /// </summary>
            public IEnumerable<HierarchicalRow> Children
            {
                get { return _children.Values; }
            }

            /// <summary>
            /// Adds a row to the hierachy with the indicated parent
            /// </summary>
            /// <param name="id">the id of the source data row</param>
            /// <param name="values">
            /// the values to be shown under the columns defined in the report type 
            /// must have equal number of items as columns
            /// </param>
            /// <param name="aggFileCount">the number of files under this row</param>
            /// <param name="aggSize">
            /// the size for the files under this row, agregated for children
            /// </param>
            /// <param name="aggMatchedFileCount">
            /// the number of files that match the parent criteria provided by the user
            /// </param>
            /// <param name="aggMatchedSize">
            /// the total size of files that match the parent criteria provided by the user
            /// </param>
            /// <param name="parentId">the parent id for hierarchical usage</param>
            /// <param name="aggFolderCount">the number of folders that this rows has aggregated</param>
            /// <param name="localFileCount">the number of files directly under this row only</param>
            /// <param name="localFolderCount">the number of folders directly under this row only</param>
            /// <param name="localFileSize">the total file size dierectly under this row only</param>
            /// <param name="localMatchedFileCount">the number of matched files directly under this row only</param>
            /// <param name="localMatchedSize">the size of matched files directly under this row only</param>
            /// <returns>the added row</returns>
            public HierarchicalRow AddChild(int id, IEnumerable<string> values, int aggFileCount, long aggSize, int aggMatchedFileCount, long aggMatchedSize, int parentId, int aggFolderCount, 
                int localFileCount, int localFolderCount, long localFileSize, int localMatchedFileCount, long localMatchedSize)
            {
                // Children are keyed by id per parent, so ids need only be unique among siblings.
                return AddRow(_children, id, values, aggFileCount, aggSize, aggMatchedFileCount, aggMatchedSize, parentId, aggFolderCount, localFileCount, localFolderCount, localFileSize, localMatchedFileCount, localMatchedSize);
            }
        }
    }
}
