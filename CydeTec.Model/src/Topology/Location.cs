using System;
using System.ComponentModel;
using System.Xml.Serialization;
using CydeTec.Core;

namespace CydeTec.Model.Topology {
    /// <summary>
    /// There are meant to contain the minimum amount of information it can have about a URI segment that should be
    /// indexed in the system.
    /// </summary>
    public class Location
    {
        /// <summary>
        /// The cache pool resource identifier assigned to this location.
        /// </summary>
        public int ResourceId { get; set; }

        /// <summary>
        /// Gets or sets the path of the location.
        /// </summary>
        [XmlIgnore]
        public Uri Path { get; set; }

        /// <summary>
        /// The string representation of the path.
        /// </summary>
        [XmlAttribute("path")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string PathString {
            // This string form is what XML serialization writes and reads; Path itself is excluded
            // from XML.
            get { return Path == null ? null : Path.ToString(); }
            // The setter requires an absolute URI string and throws on a relative or malformed
            // one.
            set { Path = value == null ? null : new Uri(value); }
        }

        /// <summary>
        /// The connector name that retrieved the target location.
        /// </summary>
        public string ConnectorName { get; set; }

        /// <summary>
        /// Gets or sets the status of the target resource location.
        /// </summary>
        public RetrievalStatus RetrievalStatus { get; set; }

        /// <summary>
        /// Before a location is associated with an index, this value cannot be overridden as it continually
        /// checks the indexes for the child count.  If a location is not reindexed, set the total number
        /// of folders manually to see it set in the data model.
        /// </summary>
        public int TotalFolders { get; set; }

        /// <summary>
        /// Before a location is associated with an index, this value cannot be overridden as it continually
        /// checks the indexes for the child count.  If a location is not reindexed, set the total number
        /// of files manually to see it set in the data model.
        /// </summary>
        public int TotalFiles { get; set; }

        /// <summary>
        /// Gets or sets the total size.
        /// </summary>
        public long TotalSize { get; set; }

        /// <summary>
        /// Determines whether the assoiciated URI references a local machine.
        /// </summary>
        public bool IsLocalPath {
            // Returns false if Path is null, which the first BuildLocation overload allows.
            get { return Path != null && Path.IsLoopback; }
        }

        /// <summary>
        /// Gets if this location is imported or not.
        /// </summary>
        public bool IsImported {
            // The builders default RemoteAgentId to -1, so a location counts as imported only with
            // a positive agent id or a non-empty agent name.
            get { return RemoteAgentId > 0 || !string.IsNullOrEmpty(RemoteAgentName); }
        }

        /// <summary>
        /// Gets or sets the id of the remote agent.
        /// </summary>
        public int RemoteAgentId { get; set; }

        /// <summary>
        /// Gets or sets the name of the remote agent.
        /// </summary>
        public string RemoteAgentName { get; set; }


        /// <summary>
        /// Gets or sets the id of the location on the remote agent.
        /// </summary>
        public int RemoteResourceId { get; set; }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj) {
            // Locations are equal when their ResourceIds match; path and counts are ignored.
            return obj is Location && ResourceId == ((Location) obj).ResourceId;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode() {
            return ResourceId.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString() {
            return string.Format("Resource Id: {0}; Path: {1}", ResourceId, Path);
        }
    }
}
