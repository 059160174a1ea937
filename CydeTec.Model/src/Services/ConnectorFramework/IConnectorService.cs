using CydeTec.Model.ConnectorFramework;
using System.Collections.Generic;
using CydeTec.ConnectorsFramework;
using System.Threading.Tasks;

namespace CydeTec.Model.Services.ConnectorFramework
{
    /// <summary>
    /// Identifies whether to get a cached or new connector.
    /// </summary>
    public enum ConnectorCaching
    {
        /// <summary>
        /// Get a cached connector if possible.
        /// </summary>
        UseCache,

        /// <summary>
        /// Don't cache a connector, create a new one each time.
        /// </summary>
        CreateNewConnector
    }

    /// <summary>
    /// Defines the contract for a service to manage connectors.
    /// </summary>
    public interface IConnectorService
    {
        /// <summary>
        /// Retrieves the list of connector definitions.
        /// </summary>
        /// <returns></returns>
        IEnumerable<ConnectorDefinition> GetConnectorDefinitions();

        /// <summary>
        /// Asynchronous form of GetConnectorDefinitions.
        /// </summary>
        Task<IEnumerable<ConnectorDefinition>> GetConnectorDefinitionsAsync();

        /// <summary>
        /// Retrieves a connector instance given the name of the connector.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="cachePolicy"></param>
        /// <returns></returns>
        IConnector GetConnector(string name, ConnectorCaching cachePolicy = ConnectorCaching.UseCache);

        /// <summary>
        /// Retrieves a connector instance given the id of the connector.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="cachePolicy"></param>
        /// <returns></returns>
        IConnector GetConnector(int id, ConnectorCaching cachePolicy);

        /// <summary>
        /// Retrieves the connector for the provided container.
        /// </summary>
        /// <param name="rid"></param>
        /// <param name="cachePolicy"></param>
        /// <returns></returns>
        IConnector GetConnectorForContainer(int rid, ConnectorCaching cachePolicy = ConnectorCaching.UseCache);

        /// <summary>
        /// Tries to fetch a connector with the given arguments from the cache.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="connectorKey"></param>
        /// <param name="credentials"></param>
        /// <returns></returns>
        IConnector GetCachedConnector(string name, string connectorKey, IConnectorCredential credentials);

        /// <summary>
        /// Attempts to retrieve the connector for the provided container from the cache.
        /// </summary>
        /// <param name="rid"></param>
        /// <param name="connectorKey"></param>
        /// <param name="credentials"></param>
        /// <returns></returns>
        IConnector GetCachedConnectorForContainer(int rid, string connectorKey, IConnectorCredential credentials);
    }
}
