using CydeTec.Model.CredentialManagement;
using CydeTec.Model.Licensing;

namespace CydeTec.Services.CredentialManagement
{
    /// <summary>
    /// Encapsualtion of a credential 'type' resolver that supports verifying whether a given credential is valid to be used
    /// </summary>
    public interface ICredentialTypeResolver
    {
        /// <summary>
        /// Gets name of this 'type' resolver e.g. DaipMappingResolver, ApiKeyResolver
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Verifies a given <see cref="Credential"/> is valid to be used. If not are exception is thrown with the detail
        /// </summary>
        /// <param name="credential">The instnace of <see cref="Credential"/> to verify</param>
        void Verify(Credential credential);

        /// <summary>
        /// Gets the <see cref="Feature"/> that the owning server must be licensed for for the type of credential this resolver is responsible for
        /// </summary>
        Feature LicenseFeature { get; }

        /// <summary>
        /// Uses the configured data for the given <see cref="Credential"/>s backing <see cref="CredentialData"/> to fill in the various details required for a specified secret
        /// </summary>
        /// <param name="credential"></param>
        void Fetch(Credential credential);
    }
}
