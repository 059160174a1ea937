using CydeTec.Model.SystemInfo;

namespace CydeTec.Model.Data.SystemInfo
{
    /// <summary>
    /// Factory class responsible for creating RemoteAgent instances based on their Manifest values.
    /// </summary>
    public interface IRemoteAgentFactory
    {
        /// <summary>
        /// The agent is built from the manifest.
        /// </summary>
        RemoteAgent Create(Manifest remoteManifest);
    }
}
