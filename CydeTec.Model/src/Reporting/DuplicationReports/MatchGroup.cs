using System;
using System.Collections.Generic;
using CydeTec.Model.Topology;

namespace CydeTec.Model.Reporting.DuplicationReports
{
    /// <summary>
    /// A class representing a Match group (a unity of comparison and grouping in cse category)
    /// </summary>
    public class MatchGroup
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MatchGroup"/> class.
        /// </summary>
        public MatchGroup()
        {
            // Starts with an empty document list; building a document does not fill it.
            Documents = new List<MatchDocument>();
        }
        /// <summary>
        /// Gets or sets the match group id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the file size
        /// </summary>
        public long FileSize { get; set; }

        /// <summary>
        /// Gets or sets the converted file size
        /// </summary>
        public long ConvertedFileSize { get; set; }

        /// <summary>
        /// Gets or sets the resemblance of the master document
        /// </summary>
        public double Resemblance { get; set; }

        /// <summary>
        /// Gets or sets the summary of the duplicate/resemble info
        /// </summary>
        public string Summary { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the match group has a promoted match or the master selection
        /// </summary>
        public bool Promoted { get; set; }

        /// <summary>
        /// Gets or sets the hash value of the references matches
        /// </summary>
        public HashValue HashValue { get; set; }

        /// <summary>
        /// Gets or sets all the elements included in this Match group
        /// </summary>
        public ICollection<MatchDocument> Documents { get; set; }

        /// <summary>
        /// Checks if two match groups are equal
        /// </summary>
        /// <param name="obj">an object to compare with the current matchgroup</param>
        /// <returns>true if they are equals</returns>
        public override bool Equals(Object obj)
        {
            // Groups compare by Id only, consistent with GetHashCode.
            return obj is MatchGroup
                && Id == (obj as MatchGroup).Id;
        }

        /// <summary>
        /// Gets the hash code of the matchgoup
        /// </summary>
        /// <returns>The has code</returns>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
