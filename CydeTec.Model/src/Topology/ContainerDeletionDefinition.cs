using System.Collections.Generic;

namespace CydeTec.Model.Topology
{
    /// <summary>
    /// Stores information about the target containers that should be deleted and the
    /// characteristics about them (total size, file count, etc).
    /// </summary>
    public class ContainerDeletionDefinition
    {
        /// <summary>
        /// Gets or sets the container identifiers that should have their data deleted.
        /// </summary>
        /// <value>
        /// The container identifiers to delete.
        /// </value>
        public IEnumerable<int> ContainerIdsToCleanse { get; set; }

        /// <summary>
        /// Gets or sets whether or not the containers should be deleted.
        /// </summary>
        /// <value>
        ///   <c>true</c> if delete containers; otherwise, <c>false</c>.
        /// </value>
        public bool DeleteContainers { get; set; }

        /// <summary>
        /// Gets or sets whether or not credential and quarantine locations will be specifically enumerated
        /// and retained when containers are purged.
        /// </summary>
        public bool RetainCredentialAndQuarantineLocations { get; set; }

        /// <summary>
        /// Gets or sets the original file paths being indexed.
        /// </summary>
        public IEnumerable<string> OriginalIndexes { get; set; }

        /// <summary>
        /// Gets or sets the total size of all targeted containers.
        /// </summary>
        /// <value>
        /// The total size.
        /// </value>
        public long TotalSize { get; set; }

        /// <summary>
        /// The number of files in all the targeted containers.
        /// </summary>
        public int FileCount { get; set; }
    }
}
