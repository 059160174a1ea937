using System;

namespace CydeTec.ConnectorsFramework
{
    /// <summary>
    /// Runs a connector's work, possibly on another thread or as another account.
    /// </summary>
    public interface IProxyProcessor : IDisposable
    {
        T Process<T>(Func<object> processFunc, string path);

        void Process(Action processAction, string path);

        bool CredentialsMatch(IConnectorCredential credential);

        void Impersonate(IConnectorCredential credential);
    }
}
