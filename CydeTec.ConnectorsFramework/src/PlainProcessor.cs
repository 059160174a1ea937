/*
 * Pass-through proxy processor that runs work on the calling thread, with no impersonation or
 * credential checks.
 */
using System;

namespace CydeTec.ConnectorsFramework
{
    public class PlainProcessor : IProxyProcessor
    {
        #region IDisposable Members

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region IProxyProcessor Members

        /// <summary>
        /// The path is ignored. The result is cast to T, so a mismatched type throws
        /// InvalidCastException.
        /// </summary>
        public T Process<T>(Func<object> processFunc, string path)
        {
            return (T)processFunc();
        }

        public void Process(Action processAction, string path)
        {
            processAction();
        }

        /// <summary>
        /// Always false, so no credential is ever treated as matching this processor.
        /// </summary>
        public bool CredentialsMatch(IConnectorCredential credential)
        {
            return false;
        }

        public void Impersonate(IConnectorCredential credential)
        {
            //Do nothing
        }
        #endregion
    }
}
