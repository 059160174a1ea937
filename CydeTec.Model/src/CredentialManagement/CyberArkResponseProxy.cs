/*
 * Wraps a CyberArk SDK password result behind ICyberArkResponseProxy, giving its user name and its
 * content as a SecureString.
 */
using CydeTec.Core.Encryption;
using CydeTec.Model.Services.CredentialManagement;
using CyberArk.AIM.NetPasswordSDK;
using System.Security;

namespace CydeTec.Model.CredentialManagement
{
    public class CyberArkResponseProxy : ICyberArkResponseProxy
    {
        private readonly PSDKPassword _password;

        public CyberArkResponseProxy(PSDKPassword password)
        {
            _password = password;
        }

        public string UserName => _password?.UserName;

        /// <summary>
        /// A null result or null content yields an empty SecureString instead of null.
        /// </summary>
        public SecureString SecureContent => _password?.Content?.ToCharArray().ToSecureString() ?? new SecureString();
    }
}
