using System;
using CydeTec.Model.Topology;

namespace CydeTec.Model.Reporting.DuplicationReports
{
    /// <summary>
    /// Object that represents the duplication match
    /// </summary>
    public class MatchDocument
    {
        /// <summary>
        /// Gets or sets the match document id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the folder path
        /// </summary>
        public Uri FolderPath { get; set; }

        /// <summary>
        /// Gets or sets the file name
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the file extension details
        /// </summary>
        public FileExtension FileExtension { get; set; }

        /// <summary>
        /// Gets or sets the last modified date
        /// </summary>
        public DateTime LastModifiedDate { get; set; }

        /// <summary>
        /// Gets or sets the creation date
        /// </summary>
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Gets or sets the match group this document belongs to
        /// </summary>
        public MatchGroup MatchGroup { get; set; }

        /// <summary>
        /// Checks if two match groups are equal
        /// </summary>
        /// <param name="obj">an object to compare with the current matchgroup</param>
        /// <returns>true if they are equals</returns>
        public override bool Equals(Object obj)
        {
            // Documents compare by Id only, the group and path play no part.
            return obj is MatchDocument
                && Id == (obj as MatchDocument).Id;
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
