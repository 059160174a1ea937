using CydeTec.Model.CredentialManagement;

namespace CydeTec.Model.Services.CredentialManagement
{
    /// <summary>
    /// Defines the contract for a service that retrieves passwords from the CyberArk SDK.
    /// </summary>
    public interface ICyberArkProxyService
    {
        /// <summary>
        /// Retrieves the requested password from the CyberArk SDK.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        ICyberArkResponseProxy GetPassword(ICyberArkRequestProxy request);
    }
}
