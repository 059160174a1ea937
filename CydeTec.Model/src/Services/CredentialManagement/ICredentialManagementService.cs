using CydeTec.Model.CredentialManagement;
using System.Collections.Generic;
using System.IO;

namespace CydeTec.Model.Services.CredentialManagement
{
    /// <summary>
    /// Defines the contract for a service which manages credentials for AN.
    /// </summary>
    public interface ICredentialManagementService
    {
        /// <summary>
        /// Gets the list of credentials in the system.
        /// </summary>
        /// <returns></returns>
        IEnumerable<Credential> GetCredentials();

        /// <summary>
        /// Retrieves the user name and password for the provided credential.
        /// </summary>
        /// <param name="id">The id of the credential.</param>
        /// <returns></returns>
        Credential FetchCredential(int id);

        /// <summary>
        /// Gets the credential with the given ID.
        /// </summary>
        /// <param name="id">The id of the credential.</param>
        /// <returns></returns>
        Credential GetCredential(int id);

        /// <summary>
        /// Saves the provided credential.
        /// </summary>
        /// <param name="credential"></param>
        /// <returns></returns>
        int AddCredential(Credential credential);

        /// <summary>
        /// Updates the provided credential details.
        /// </summary>
        /// <param name="credential"></param>
        /// <param name="validateOldCertificate"></param>
        void UpdateCredential(Credential credential, bool validateOldCertificate = true);

        /// <summary>
        /// Adds the provided stream as the certificate of the provided credential.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="certificate"></param>
        void SaveCertificate(int id, Stream certificate);

        /// <summary>
        /// Ensures the provided credential alias is unique.
        /// </summary>
        /// <param name="id">The ID of the credential being saved.</param>
        /// <param name="alias"></param>
        /// <returns></returns>
        bool CheckCredentialAliasIsUnique(int id, string alias);

        /// <summary>
        /// Deletes the list of credentials provided. Stored passwords too.
        /// </summary>
        /// <param name="ids"></param>
        void DeleteCredentials(IEnumerable<int> ids);

        /// <summary>
        /// Returns the credentials for SQL access.
        /// </summary>
        IEnumerable<Credential> GetSqlCredentials();
    }
}
