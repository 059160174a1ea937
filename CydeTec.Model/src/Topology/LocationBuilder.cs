using System;
using CydeTec.Core;

namespace CydeTec.Model.Topology {
    /// <summary>
    /// Creates Location and FileExtension instances and checks that their ids and counts are valid.
    /// </summary>
    public static class LocationBuilder {
        /// <summary>
        /// Helper method that handles creating a Location instance.  NOTE: A location's total folders and total
        /// files represent the original count at time of processing; they do not represent a delta of what has
        /// actually been indexed.
        /// </summary>
        /// <param name="id">Location instance id to get or set.</param>
        /// <param name="path">The unique path to the location in the system.</param>
        /// <param name="connectorName">The connector name associated with the location.</param>
        /// <returns>An initialized Location instance.</returns>
        public static Location BuildLocation(int id, Uri path = null, string connectorName = null) {
            // Ids must be greater than zero. Path may be null here, which IsLocalPath cannot
            // handle.
            Guard.ArgumentNotGreaterThanZero(id, "id");

            return new Location
            {
                ResourceId = id,
                Path = path,
                ConnectorName = connectorName
            };

        }

        /// <summary>
        /// Helper method that handles creating a Location instance from an integer value.
        /// </summary>
        /// <remarks>
        /// This method exists to better support the TopologyDbBroker.  It works with FreeTDS and the associated int values.
        /// Lazy initialization with automapper will not cast the value properly as TopologyDbBroker is querying a view.
        /// </remarks>
        /// <param name="id">Location instance id to get or set.</param>
        /// <param name="path">The unique path to the location in the system.</param>
        /// <param name="retrievalStatus">The current Data Retrieval Status.</param>
        /// <param name="connectorName">The connector name associated with the location.</param>
        /// <param name="totalFolders">The total folders.</param>
        /// <param name="totalFiles">The total files.</param>
        /// <param name="totalSize">The total files bytesize.</param>
        /// <param name="remoteAgentId">The id of the remote agent.</param>
        /// <param name="remoteAgentName">The name of the remote agent.</param>
        /// <param name="remoteResourceId">The id of the resource on the remote agent.</param>
        /// <returns>
        /// An initialized Location instance.
        /// </returns>
        public static Location BuildLocation(int id, Uri path, int retrievalStatus, string connectorName = null,
            int totalFolders = default(int), int totalFiles = default(int), long totalSize = default(long),
            int remoteAgentId = -1, string remoteAgentName = null, int remoteResourceId = -1) {
            // A negative status is refused before the int is cast to RetrievalStatus. Values above
            // the defined range are not checked.
            Guard.ArgumentNegative(retrievalStatus, "retrievalStatus");

            // The int is only cast, so any non-negative value is passed through as a status.
            return BuildLocation(id, connectorName, path, (RetrievalStatus) retrievalStatus, totalFolders, totalFiles, totalSize, remoteAgentId, remoteAgentName, remoteResourceId);
        }

        /// <summary>
        /// Helper method that handles creating a Location instance from the Locations Table.  NOTE: A location's total folders and total
        /// files represent the original count at time of processing; they do not represent a delta of what has
        /// actually been indexed.
        /// </summary>
        /// <param name="id">Location instance id to get or set.</param>
        /// <param name="path">The unique path to the location in the system.</param>
        /// <param name="retrievalStatus">The current Data Retrieval Status.</param>
        /// <param name="totalFolders">The total folders.</param>
        /// <param name="totalFiles">The total files.</param>
        /// <param name="totalSize">The total file size.</param>
        /// <returns>An initialized Location instance.</returns>
        public static Location BuildLocation(int id, Uri path, RetrievalStatus retrievalStatus, int totalFolders, 
            int totalFiles, long totalSize) {

            // This overload uses an empty connector name and the default remote values of -1 and
            // null.
            return BuildLocation(id, string.Empty, path, retrievalStatus, totalFolders, totalFiles, totalSize);

        }

        /// <summary>
        /// Helper method that handles creating a Location instance from the Locations Table.  NOTE: A location's total folders and total
        /// files represent the original count at time of processing; they do not represent a delta of what has
        /// actually been indexed.
        /// </summary>
        /// <param name="id">Location instance id to get or set.</param>
        /// <param name="connectorName">The connector name associated with the location.</param>
        /// <param name="path">The unique path to the location in the system.</param>
        /// <param name="retrievalStatus">The current Data Retrieval Status.</param>
        /// <param name="totalFolders">The total folders.</param>
        /// <param name="totalFiles">The total files.</param>
        /// <param name="totalSize">The total file size.</param>
        /// <param name="remoteAgentId">The id of the remote agent.</param>
        /// <param name="remoteAgentName">The name of the remote agent.</param>
        /// <param name="remoteResourceId">The id of the resource on the remote agent.</param>
        /// <returns>An initialized Location instance.</returns>
        /// <exception cref="ArgumentNullException">Thrown if the path argument is null.</exception>
        public static Location BuildLocation(int id, string connectorName, Uri path, RetrievalStatus retrievalStatus, 
            int totalFolders, int totalFiles, long totalSize, int remoteAgentId = -1, 
            string remoteAgentName = null, int remoteResourceId = -1) {
            Guard.ArgumentNotGreaterThanZero(id, "id");
            // Unlike the first overload, this one requires a path.
            Guard.ArgumentNull(path, "path");
            // Counts and size may be zero but not negative.
            Guard.ArgumentNegative(totalFolders, "totalFolders");
            Guard.ArgumentNegative(totalFiles, "totalFiles");
            Guard.ArgumentNegative(totalSize, "totalSize");

            return new Location
            {
                ResourceId = id,
                ConnectorName = connectorName,
                Path = path,
                RetrievalStatus = retrievalStatus,
                TotalFolders = totalFolders,
                TotalFiles = totalFiles,
                TotalSize = totalSize,
                RemoteAgentId = remoteAgentId,
                RemoteAgentName = remoteAgentName,
                RemoteResourceId = remoteResourceId
            };

        }

        /// <summary>
        /// Helper method to build a file extension.
        /// </summary>
        /// <param name="id">Resource Id for the file extension database instance.</param>
        /// <param name="extension">The extension, e.g. '.cs' or 'cs', to be used.</param>
        /// <returns>An initialized FileExtension instance.</returns>
        public static FileExtension BuildFileExtension(int id, string extension) {
            // The extension text is stored exactly as given, so ".cs" and "cs" are both accepted
            // and are not normalized.
            Guard.ArgumentNotGreaterThanZero(id, "id");
            Guard.ArgumentNullOrEmpty(extension, "extension");

            return new FileExtension() {
                Id = id,
                Extension = extension
            };

        }
    }
}
