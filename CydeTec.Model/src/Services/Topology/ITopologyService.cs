using CydeTec.ConnectorsFramework;
using CydeTec.Core;
using CydeTec.Core.Permissions;
using CydeTec.Model.SystemInfo;
using CydeTec.Model.Topology;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using System.Threading.Tasks;
using CydeTec.Model.Licensing;

namespace CydeTec.Model.Services.Topology
{
    /// <summary>
    /// Reads and changes the location topology. Members marked SysAdminPermission with
    /// SecurityAction.Demand require that permission from the caller before they run.
    /// </summary>
    public interface ITopologyService
    {
        /// <summary>
        /// Provides a container with all attributes available.
        /// </summary>
        /// <param name="containerId">Our identifier of the location.</param>
        /// <returns>Container with all attributes.</returns>
        Container GetContainer(int containerId);

        /// <summary>
        /// Asynchronous form of GetContainer by id.
        /// </summary>
        Task<Container> GetContainerAsync(int containerId);

        /// <summary>
        /// Gets a container for a file path.
        /// </summary>
        /// <param name="path">The file path.</param>
        /// <returns>
        /// Returns container, contained within the current context for path.
        /// </returns>
        Container GetContainer(string path, bool zipContainerForMetadataValuesImportTask = false);

        /// <summary>
        /// Gets a container for a remote agent
        /// </summary>
        /// <param name="remoteAgent">The remote agent</param>
        /// <param name="remoteAgentResourceId">The remote agent resource id</param>
        /// <returns>
        /// Returns container, contained within the current context for remote agent.
        /// </returns>
        Container GetRemoteAgentContainer(RemoteAgent remoteAgent, int remoteAgentResourceId);

        /// <summary>
        /// Returns a list of containers with complete information for each container
        /// </summary>
        /// <param name="containers">List of containers requested</param>
        /// <returns>List of containers with the complete information</returns>
        IEnumerable<Container> GetContainers(IEnumerable<Container> containers);

        /// <summary>
        /// Returns a list of containers with complete information for each container
        /// </summary>
        /// <param name="containerIds">List of containers ids requested</param>
        /// <returns>List of containers with the complete information</returns>
        IEnumerable<Container> GetContainers(IEnumerable<int> containerIds);

        /// <summary>
        /// Overloads without a start location return the hierarchy from the top, shaped by the
        /// filter.
        /// </summary>
        IEnumerable<Container> GetContainerHierarchy(
          IHierarchyFilter hierarchyFilter);

        Task<IEnumerable<Container>> GetContainerHierarchyAsync(
          IHierarchyFilter hierarchyFilter);

        /// <summary>
        /// Starts from startLocationId instead of the top of the hierarchy.
        /// </summary>
        IEnumerable<Container> GetContainerHierarchy(
          int startLocationId,
          IHierarchyFilter hierarchyFilter);

        /// <summary>
        /// fieldId together with hasCalcField narrows or annotates the result by that field.
        /// </summary>
        IEnumerable<Container> GetContainerHierarchy(
          int startLocationId,
          IHierarchyFilter hierarchyFilter,
          int fieldId,
          bool hasCalcField);

        Task<IEnumerable<Container>> GetContainerHierarchyAsync(
          int startLocationId,
          IHierarchyFilter hierarchyFilter);

        Task<IEnumerable<Container>> GetContainerHierarchyAsync(
          int startLocationId,
          IHierarchyFilter hierarchyFilter,
          int fieldId,
          bool hasCalcField);

        /// <summary>
        /// Returns ResourceId for resources in the specified container. Only resources that have been retrieved successfully are returned.
        /// </summary>
        /// <param name="containerId">Container for which resouroce ids must be returned</param>
        /// <returns>ResourceIds of all containers contained in the specified container</returns>
        IEnumerable<int> GetResourceIdsForContainer(int containerId, bool validFilesOnly);

        /// <summary>
        /// Returns ResourceIds for files in the specified container
        /// </summary>
        /// <param name="containerId">Container for which resouroce ids must be returned</param>
        /// <param name="validFilesOnly">If true, resoruces that were not retrieved successfully ae excluded from the returned resource ids</param>
        /// <returns>ResourceIds of all resources contained in the specified container</returns>
        IEnumerable<int> GetResourceIdsForContainer(int containerId, bool validFilesOnly, bool inlcludeSubFolders, int pageNumber, int pageSize);

        /// <summary>
        /// Paged form that also takes a field filter; pageNumber and pageSize select one page of
        /// ids.
        /// </summary>
        IEnumerable<int> GetResourceIdsForContainer(int containerId, bool validFilesOnly, bool inlcludeSubFolders, int pageNumber, int pageSize, int fieldId, bool fieldHasCalcField);

        /// <summary>
        /// By default, ancestors are filtered by retrieval status; pass false to get every
        /// ancestor.
        /// </summary>
        IEnumerable<int> GetAncestorIds(int locationId, bool filterByRetrievalStatus = true);

        /// <summary>
        /// Has no filter parameter, so it cannot turn off the retrieval-status filtering.
        /// </summary>
        Task<IEnumerable<int>> GetAncestorIdsAsync(int locationId);

        /// <summary>
        /// credentialId and tierId are optional; null leaves the setting unset on the new
        /// container.
        /// </summary>
        [SysAdminPermission(SecurityAction.Demand)]
        Container AddContainer(string path, int connectorId, int? credentialId, int? tierId);

        /// <summary>
        /// Asynchronous form of AddContainer.
        /// </summary>
        [SysAdminPermission(SecurityAction.Demand)]
        Task<Container> AddContainerAsync(string path, int connectorId, int? credentialsId, int? storageTierId);

        /// <summary>
        /// All containers are added under the one connector given.
        /// </summary>
        [SysAdminPermission(SecurityAction.Demand)]
        IEnumerable<Container> AddContainers(IEnumerable<Container> containers, int connectorId);

        /// <summary>
        /// Has no permission demand, unlike AddContainers, and resolves paths for one connector.
        /// </summary>
        IEnumerable<Container> ResolveContainerPaths(IEnumerable<string> containerPaths, int connectorId);

      /// <summary>
      /// This overload returns only the new id and takes a connector instance rather than a
      /// connector id.
      /// </summary>
      int AddContainer(Container container, IConnector connector);
      /// <summary>
      /// Adds a file entry to the topology.
      /// </summary>
      void AddFile(File file);

        /// <summary>
        /// Includes a container into the index by re-setting its "exclude from index" status to false.
        /// </summary>
        /// <param name="containerId">The id of the container to include..</param>
        [SysAdminPermission(SecurityAction.Demand)]
        void IncludeContainer(int containerId);

        /// <summary>
        /// Excludes a container from the index by setting its "exclude from index" status to true.
        /// </summary>
        /// <param name="containerId">The id of the container to exclude.</param>
        /// <param name="deleteData">Whether or not the data under the container should also be permanently deleted.</param>
        /// <param name="deleteContainer"></param>
        [SysAdminPermission(SecurityAction.Demand)]
        void ExcludeContainer(int containerId, bool deleteData, bool deleteContainer = false);

        /// <summary>
        /// Maps each retrieval status code to its description text.
        /// </summary>
        IDictionary<int, string> GetRetrievalStatusDescriptions();

        /// <summary>
        /// Returns a list of containers/directories found between the root container and the given resource id
        /// </summary>
        /// <param name="containerId">The start container in the index tree</param>
        /// <returns>A list of containers that represent the folder hierarchy from the selected container up to the root</returns>
        [SysAdminPermission(SecurityAction.Demand)]
        IEnumerable<Container> BuildHierarchyToContainer(int containerId);

        /// <summary>
        /// Returns a list of locations for the given resource ids
        /// </summary>
        /// <param name="resourceIds">The resource ids of the containers or files in the index</param>
        /// <returns> A list of locations</returns>
        /// <exception cref="MissingDataException">If one or more locations cannot be found then an exception with the missing ids is thrown</exception>
        /// <exception cref="ArgumentException">If the incoming list is null or empty</exception>
        IEnumerable<Location> GetLocations(IEnumerable<int> resourceIds);

        /// <summary>
        /// Returns details of the credentials attached to a specified container, if any
        /// </summary>
        /// <returns>Credentials of the container, if any</returns>
        IConnectorCredential GetCredentialsForContainer(int containerId, bool inheritedOnly = false);

        /// <summary>
        /// Gets the attached 'credential source' to a container i.e. the container you need to go up the parent-child hierarchy to get a credential guid that points to a credential that should be resolved when used in 'credential management'. If the container does not have a source then one is simply inherited from up the tree
        /// </summary>
        /// <param name="containerId">Id of container to get 'source' for</param>
        /// <param name="inheritedOnly">Whether the request is for inherited credential only</param>
        /// <returns>Instance of <see cref="Container"/> representing the 'source' for the nominated container</returns>
        Container GetCredentialSourceForContainer(int containerId, bool inheritedOnly = false);

        /// <summary>
        /// Gets the child 'credential sources' to a container i.e. the containers that are bottom of the parent-child hierarchy and have a non null credential value (and so require a look up, as opposed to symptomatic inheritance)
        /// </summary>
        /// <param name="locationId">Id of container to get child 'source' containers for</param>
        /// <returns>List of child 'source' containers for the nominated container</returns>
        IEnumerable<Container> GetChildCredentialSourcesForContainer(int locationId);

        /// <summary>
        /// Null credentialId or tierId keeps both optional; callers pass only what they want to
        /// change.
        /// </summary>
        void UpdateContainer(int containerId, int? credentialId = null, int? tierId = null);

        /// <summary>
        /// Asynchronous form of UpdateContainer.
        /// </summary>
        Task UpdateContainerAsync(int containerId, int? credentialId = null, int? tierId = null);

        /// <summary>
        /// Returns child locations grouped or selected by storage tier under the given container.
        /// </summary>
        IEnumerable<Container> GetChildLocationsByStorageTier(int containerId);

        /// <summary>
        /// Resets retrieval status for the specified container to try again. At the moment, only connection and access restricted errors are resolved
        /// </summary>
        /// <param name="containerId">Id of the container whose status should be reset</param>
        [SysAdminPermission(SecurityAction.Demand)]
        void ResetContainerStatus(int containerId);

        /// <summary>
        /// Resets retrieval status for the specified container to try again. At the moment, only connection and access restricted errors are resolved
        /// </summary>
        /// <param name="containerId">Id of the container whose status should be reset</param>
        [SysAdminPermission(SecurityAction.Demand)]
        Task ResetContainerStatusAsync(int containerId);

        /// <summary>
        /// Sets the status by path rather than by id, and carries no permission demand.
        /// </summary>
        void SetContainerStatus(Uri path, RetrievalStatus status);

        /// <summary>
        /// Deletes a container from the topology
        /// </summary>
        /// <param name="containerId">Id of the container to delete</param>
        /// <param name="retainCredentialAndQuarantineLocations">Whether credential locations and quarantine locations in and under the containerId should be retained</param>
        [SysAdminPermission(SecurityAction.Demand)]
        void DeleteContainer(int containerId, bool retainCredentialAndQuarantineLocations);

        /// <summary>
        /// Schedules container data deletion
        /// </summary>
        /// <param name="containerDeletionDefinition">Details of the container and files and markups objects to delete</param>
        /// <param name="reason"></param>
        [SysAdminPermission(SecurityAction.Demand)]
        [GarviLorAdminPermission(SecurityAction.Demand)]
        void ScheduleDeleteContainerData(ContainerDeletionDefinition containerDeletionDefinition, string reason);

        /// <summary>
        /// Deletes all index data under the containerId
        /// </summary>
        /// <param name="containerId">Ids of the containers to delete</param>
        /// <param name="retainCredentialAndQuarantineLocations">Whether credential locations and quarantine locations in and under the containerId should be retained</param>
        [SysAdminPermission(SecurityAction.Demand)]
        [GarviLorAdminPermission(SecurityAction.Demand)]
        void DeleteContainerData(IEnumerable<int> containerId, bool retainCredentialAndQuarantineLocations);

        /// <summary>
        /// Calculates the file count and size for the root server entry above the container and the specified container. This method is potentially transient
        /// as it does not protect against other access to this data whilst the updates are in progress
        /// </summary>
        /// <param name="containerId"></param>
        void CalculateAncestorStatistics(int containerId);

        /// <summary>
        /// Sets a credential for the given container
        /// </summary>
        /// <param name="ids">Id of the container to set</param>
        /// <param name="credentialId">Name that can identify the credential to use in the credential source</param>
        /// <returns>Collection of strings to present to user that explains if any containers were skipped as they are already set or if the set failed</returns>
        IEnumerable<string> SetCredentials(IEnumerable<int> ids, int? credentialId);

        /// <summary>
        /// Sets a credential for the given container asynchronously
        /// </summary>
        /// <param name="ids">Id of the container to set</param>
        /// <param name="credentialId">Name that can identify the credential to use in the credential source</param>
        /// <returns>Collection of strings to present to user that explains if any containers were skipped as they are already set or if the set failed</returns>
        Task<IEnumerable<string>> SetCredentialsAsync(IEnumerable<int> ids, int? credentialId);

        /// <summary>
        /// Sets a storage tier for the given container
        /// </summary>
        /// <param name="ids">Id of the container to set</param>
        /// <param name="tierId">Id of the storage tier to apply</param>
        /// <returns>Collection of strings to present to user that explains if any containers were skipped as they are already set or if the set failed</returns>
        IEnumerable<string> SetStorageTier(IEnumerable<int> ids, int? tierId);

        /// <summary>
        /// Sets a storage tier for the given container asynchronously
        /// </summary>
        /// <param name="ids">Id of the container to set</param>
        /// <param name="tierId">Id of the storage tier to apply</param>
        /// <returns>Collection of strings to present to user that explains if any containers were skipped as they are already set or if the set failed</returns>
        Task<IEnumerable<string>> SetStorageTierAsync(IEnumerable<int> ids, int? tierId);

        /// <summary>
        /// Gets all avalible quarantine locations
        /// </summary>
        /// <returns>Dictionary containing the id and path of the retrieved quarantine locations that are currently retrieved and also support read/write</returns>
        Task<Dictionary<KeyValuePair<int, string>, Container>> GetQuarantineLocationsAsync();

        /// <summary>
        /// Adds a new quarantine locations
        /// </summary>
        /// <param name="resourceId">Resource id of the retrieved container where the location should be added</param>
        /// <param name="name">Name for new quarantine location</param>
        /// <returns>If successful, id of the new location is returned, otherwise 0 is returned</returns>
        Task<int> AddQuarantineLocationAsync(int resourceId, string name);

        /// <summary>
        /// The returned bool reports the outcome for the whole batch of ids.
        /// </summary>
        Task<bool> DeleteQuarantineLocationsAsync(IEnumerable<int> quarantineLocationIds);
        
        /// <summary>
        /// Returns quarantine locations nested under the given container
        /// </summary>
        /// <param name="locationId">Given location Id</param>
        /// <returns>Quarantine locations nested under the container</returns>
        Dictionary<string, string> GetQuarantineLocationsWithin(int locationId);

        /// <summary>
        /// deletes a given container entry and any nested locations (and the data for them - referenced by) that are also flagged as a QuarantineLocation
        /// </summary>
        /// <param name="locationId">Location Id to attempt to delete (and potentially any nested quarantine locations)</param>
        void DeleteQuarantineLocationsByLocation(int locationId);
  }
}
