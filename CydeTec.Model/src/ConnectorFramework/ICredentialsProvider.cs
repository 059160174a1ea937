/*
 * Fetches a connector credential by its numeric identifier.
 */
using CydeTec.ConnectorsFramework;

namespace CydeTec.Model.ConnectorFramework
{
    public interface ICredentialsProvider
    {
        IConnectorCredential GetCredentials(int id);
    }
}
