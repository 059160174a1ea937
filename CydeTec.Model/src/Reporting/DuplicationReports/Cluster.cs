using System;
using System.Collections.Generic;

namespace CydeTec.Model.Reporting.DuplicationReports
{
    /// <summary>
    /// An object representing a Cluster (cse category level) of a duplication report
    /// </summary>
    public class Cluster
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Cluster"/> class.
        /// </summary>
        public Cluster()
        {
            MatchGroups = new List<MatchGroup>();
        }
        /// <summary>
        /// Gets or sets the cluster id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets all the match groups of this cluster
        /// </summary>
        public ICollection<MatchGroup> MatchGroups { get; set; }

        /// <summary>
        /// Checks if two clusters are equal
        /// </summary>
        /// <param name="obj">an object to compare with the current cluster</param>
        /// <returns>true if they are equals</returns>
        public override bool Equals(Object obj)
        {
            // Equality and hash code both use Id only, so clusters with the same Id collapse in
            // hashed collections regardless of their match groups.
            return obj is Cluster
                && Id == (obj as Cluster).Id;
        }

        /// <summary>
        /// Gets the hash code of the cluster
        /// </summary>
        /// <returns>The has code of the cluster</returns>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
