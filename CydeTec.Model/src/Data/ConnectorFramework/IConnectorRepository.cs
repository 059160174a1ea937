using System;
using System.Collections.Generic;
using CydeTec.Model.ConnectorFramework;

namespace CydeTec.Model.Data.ConnectorFramework
{
    /// <summary>
    /// Connectors can be looked up by id, by name, or by the container's resource id, so one
    /// definition can be reached three ways.
    /// </summary>
    public interface IConnectorRepository
    {
        /// <summary>
        /// Returns a connector definition for the connector with the specified id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        ConnectorDefinition GetConnectorById(int id);

        /// <summary>
        /// Returns a connector definition for the connector with the specified name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        ConnectorDefinition GetConnectorByName(String name);

        /// <summary>
		/// Returns list of the installed connectors
		/// </summary>
		/// <returns></returns>
        IEnumerable<ConnectorDefinition> GetConnectors();

        /// <summary>
        /// Gets the connector for the given container
        /// </summary>
        /// <param name="rid">The resource ID for the container</param>
        /// <returns></returns>
        ConnectorDefinition GetConnectorForContainer(int rid);
    }
}
