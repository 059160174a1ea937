using System;
using CydeTec.Model.SystemInfo;

namespace CydeTec.Model.Data.SystemInfo
{
    /// <summary>
    /// Returns null when no agent has that system id.
    /// </summary>
    public interface IRemoteAgentRepository
    {
        /// <summary>
        /// Retrieves the remote agent from the configuration database that has the supplied systemId.
        /// </summary>
        /// <param name="systemId">The system id of the desired agent.</param>
        /// <returns>The remote agent or null if not found.</returns>
		RemoteAgent GetBySystemId(Guid systemId);
    }
}
