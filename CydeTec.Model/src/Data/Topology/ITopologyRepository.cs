/*
 * Declares persistence of the container and file hierarchy. Containers can be read by id, URI or
 * remote agent, ancestors and hierarchies walked, and resource ids read page by page. It also adds
 * containers and files, and maintains each container's status, visibility, credentials, storage
 * tier and quarantine locations. Several reads come in overload pairs, where the longer one adds a
 * field id and a flag for a calculated field.
 */
using CydeTec.Core;
using CydeTec.Model.Services.Topology;
using CydeTec.Model.SystemInfo;
using CydeTec.Model.Topology;
using System;
using System.Collections.Generic;

namespace CydeTec.Model.Data.Topology
{
    public interface ITopologyRepository : IRepository
    {
        Container GetContainer(int containerId);
        Container GetZipContainerForMetadataValuesImportTask(Uri uri);
        Container GetContainerByRemoteAgent(RemoteAgent remoteAgent, int remoteAgentResourceId);
        Container GetContainer(Uri uri);
        IEnumerable<Container> GetContainers(IEnumerable<Container> containers);
        /// <summary>
        /// filterByRetrievalStatus defaults to true, so callers get the filtered list unless they
        /// pass false.
        /// </summary>
        IEnumerable<int> GetAncestorIds(int locationId, bool filterByRetrievalStatus = true);
        IEnumerable<Container> GetContainerHierarchy(int startLocationId, IHierarchyFilter hierarchyFilter);
        IEnumerable<Container> GetContainerHierarchy(int startLocationId, IHierarchyFilter hierarchyFilter, int fieldId, bool hasCalcField);
        IEnumerable<int> GetResourceIdsForContainer(int containerId, bool validFilesOnly, bool includeSubfolders, int pageNumber, int pageSize);
        IEnumerable<int> GetResourceIdsForContainer(int containerId, bool validFilesOnly, bool includeSubfolders, int pageNumber, int pageSize, int fieldId, bool fieldHasCalcField);
        /// <summary>
        /// Unlike the longer overload, this one takes no addedManually flag and no tier id. The
        /// remote agent and its resource id default to null.
        /// </summary>
        int AddContainer(Container container, string connector, int? credentialId, RemoteAgent remoteAgent = null, int? remoteAgentResourceId = null);
        int AddContainer(Container container, bool addedManually, string connector, int? credentialId, int? tierId, RemoteAgent remoteAgent = null, int? remoteAgentResourceId = null);
        void AddFile(File file);
        void SetContainerVisibility(int containerId, bool hidden);

        IDictionary<int, string> GetRetrievalStatusDescriptions();
        IEnumerable<Container> BuildHierarchyToContainer(int containerId);
        IEnumerable<Location> GetLocations(IEnumerable<int> resourceIds);
        /// <summary>
        /// Returns a pair of nullable ints, so either side of the pair may be absent.
        /// </summary>
        KeyValuePair<int?, int?> GetFolderAccessCredentials(int containerId, bool inheritedOnly);
        IEnumerable<Container> GetChildCredentialContainers(int containerId);
        void UpdateContainerCredential(int containerId, int credentialId);
        void UpdateContainerStorageTier(int containerId, int tierId);

        bool ResetContainerStatus(int containerId);
        /// <summary>
        /// The same retain flag is taken by the batch DeleteContainerData, so single and batch
        /// deletes are steered alike.
        /// </summary>
        bool DeleteContainer(int containerId, bool retainCredentialAndQuarantineLocationsParameter);

        bool DeleteContainerData(IEnumerable<int> containerIds, bool retainCredentialAndQuarantineLocationsParameter);

        IEnumerable<Container> GetContainers(IEnumerable<int> containerIds);
        void SetContainerStatus(int containerId, RetrievalStatus retrievalStatus);
        void CalculateAncestorStatistics(int containerId);

        IEnumerable<Container> GetChildLocationsByStorageTier(int containerId);

        /// <summary>
        /// credentialId is nullable, so null is an accepted argument here.
        /// </summary>
        void SetCredentials(IEnumerable<int> ids, int? credentialId);

        /// <summary>
        /// Keyed by a pair of an int and a string, with each key mapped to a Container.
        /// </summary>
        Dictionary<KeyValuePair<int, string>, Container> GetQuarantineLocations();
        bool DeleteQuarantineLocations(IEnumerable<int> quarantineLocationIds);

        int AddQuarantineLocation(int resourceId, string name);

        /// <summary>
        /// Unlike GetQuarantineLocations, this keys by int and pairs the string with the Container
        /// inside the value. Its results start from startLocationId.
        /// </summary>
        Dictionary<int, KeyValuePair<string, Container>> GetQuarantineLocationsInHierarchy(
            int startLocationId);
    }
}
