using CydeTec.Model.CredentialManagement;
using System.Diagnostics.CodeAnalysis;

namespace CydeTec.Services.CredentialManagement
{
    /// <summary>
    /// Encapsulation of the factory to create a type resolver given a credential
    /// </summary>
    public interface ICredentialTypeResolverFactory
    {
        /// <summary>
        /// Creates a new <see cref="ICredentialTypeResolver"/> based on the given <see cref="CredentialType"/>
        /// </summary>
        /// <param name="credentialType">Given <see cref="CredentialType"/></param>
        [SuppressMessage("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "RemotingDeployment.ICredentialTypeResolverFactory.Create(CydeTec.Model.CredentialManagement.CredentialType)", Justification = "Type name is appropriate")]
        ICredentialTypeResolver Create(CredentialType credentialType);
    }
}
