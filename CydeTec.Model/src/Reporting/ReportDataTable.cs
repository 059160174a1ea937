using System.Collections.Generic;
using System.Linq;
using CydeTec.Core;

namespace CydeTec.Model.Reporting
{
    /// <summary>
    /// Data Table
    /// </summary>
    public class ReportDataTable
    {
        // Index for faster searching
        private readonly ICollection<Row> _rows;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportDataTable"/> class.
        /// </summary>
        public ReportDataTable()
        {
            // Unlike the hierarchical table, rows are kept in insertion order and duplicate ids
            // are allowed.
            _rows = new List<Row>();
        }

        /// <summary>
        /// Gets or sets the error message. Populating error filed indicates that an error has occurred.
        /// </summary>
        public virtual string ErrorMessage { get; set; }

        /// <summary>
        /// Gets the rows.
        /// </summary>
        public virtual IEnumerable<Row> Rows
        {
            get
            {
                return _rows;
            }
        }

        /// <summary>
        /// Adds a row
        /// </summary>
        /// <param name="id">the id of the source data row</param>
        /// <param name="values">
        /// the values to be shown under the columns defined in the  report type 
        /// must have equal number of items as columns
        /// </param>
        /// <param name="fileCount">the number of files under this row</param>
        /// <param name="size">the size for the files under this row</param>
        public void AddRow(int id, IEnumerable<string> values, int fileCount, long size)
        {
            // The values are copied, so later changes to the caller's sequence do not reach the
            // row.
            _rows.Add(new Row(id, values.ToList(), fileCount, size));
        }

        /// <summary>
        /// A table row
        /// </summary>
        public class Row
        {
            internal Row(int id, ICollection<string> values, int fileCount, long size)
            {
                // Every row needs at least one value and non-negative count and size; zero is
                // allowed.
                Guard.ArgumentNullOrEmpty(values, "values");
                Guard.ArgumentNegative(fileCount, "fileCount");
                Guard.ArgumentNegative(size, "size");
                Id = id;
                Values = values;
                FileCount = fileCount;
                Size = size;
            }

            /// <summary>
            /// Gets the id
            /// </summary>
            public int Id { get; private set; }

            /// <summary>
            /// Gets the row values to be matched to the columns defined for a particular report type
            /// </summary>
            public IEnumerable<string> Values { get; private set; }

            /// <summary>
            /// Gets the number of files
            /// </summary>
            public int FileCount { get; private set; }

            /// <summary>
            /// Gets total file size
            /// </summary>
            public long Size { get; private set; }
        }
    }
}
