using System.Collections.Generic;
using CydeTec.Model.CredentialManagement;

namespace CydeTec.Model.Data.CredentialManagement
{
    /// <summary>
    /// Credentials hold certificates as raw bytes plus a verified flag. Certificate checking on
    /// update is off by default, and alias uniqueness is checked against the credential's own id.
    /// </summary>
    public interface ICredentialManagementRepository
    {
        /// <summary>
        /// Retrieves all credentials
        /// </summary>
        /// <returns></returns>
        IEnumerable<Credential> GetCredentials();
        /// <summary>
        /// Retrieves all credentials that are Query Credentials
        /// </summary>
        /// <returns></returns>
        IEnumerable<Credential> GetSqlCredentials();

        /// <summary>
        /// Return a credential for the given id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Credential GetCredential(int id);

        /// <summary>
        /// Adds a new credential to the database
        /// </summary>
        /// <param name="credential"></param>
        /// <returns></returns>
        int AddCredential(Credential credential);

        /// <summary>
        /// Updates a credential in the database.
        /// </summary>
        /// <param name="credential"></param>
        /// <param name="isCertificateVerificationRequired">Whether or not the certificate should be checked to make sure it will work with the browser</param>
        void UpdateCredential(Credential credential, bool isCertificateVerificationRequired = false);

        /// <summary>
        /// Saves the certificate for a given credential id
        /// </summary>
        /// <param name="id"></param>
        /// <param name="certificate"></param>
        /// <param name="verified"></param>
        void SaveCertificate(int id, byte[] certificate, bool verified);

        /// <summary>
        /// Deletes a credential from the database
        /// </summary>
        /// <param name="ids"></param>
        void DeleteCredentials(IEnumerable<int> ids);

        /// <summary>
        /// Determines whether or not the alias is already in use
        /// </summary>
        /// <param name="id"></param>
        /// <param name="alias"></param>
        /// <returns></returns>
        bool CheckCredentialAliasIsUnique( int id, string alias );
    }
}
