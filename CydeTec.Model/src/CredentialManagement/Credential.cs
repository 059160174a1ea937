/*
 * Extends NetworkCredential with an id, a type, an alias, a description, an optional certificate
 * and an optional CyberArk location, and exposes its user name and password through
 * IConnectorCredential. Equality and hashing cover the type, user name, password, alias,
 * certificate bytes, verification flag and CyberArk location. Id, Description, PasswordHasChanged,
 * Securables and CyberArkTypeRequestedButNotLicensed are ignored, so credentials with different
 * ids can compare equal.
 */
using CydeTec.ConnectorsFramework;
using CydeTec.Model.Services.CredentialManagement;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace CydeTec.Model.CredentialManagement
{
    public class Credential : NetworkCredential, IConnectorCredential
    {
        private const int HashBase = 397;

        public int Id { get; set; }

        public bool PasswordHasChanged { get; set; }

        public CredentialType CredentialType { get; set; }

        public string Alias { get; set; }

        public string Description { get; set; }

        public byte[] Certificate { get; set; }

        public CyberArkLocation CyberArkLocation { get; set; }

        public bool IsCertificateVerified { get; set; }

        /// <summary>
        /// A non-empty user name is enough on its own, but a certificate counts only once it is
        /// verified. An unverified certificate with no user name gives false.
        /// </summary>
        public bool HasCredentials => !string.IsNullOrEmpty(UserName) || (Certificate != null && IsCertificateVerified);

        public bool IsCertificateCredential => Certificate != null;
        
        string IConnectorCredential.UserName => UserName;

        string IConnectorCredential.Password => Password;

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }
           
            return Equals((Credential)obj);
        }

        private bool Equals(Credential other)
        {
            // Certificates match when both are null, when both are the same array, or when both
            // hold the same bytes in the same order.
            return CredentialType == other.CredentialType
                   && string.Equals(UserName, other.UserName)
                   && string.Equals(Password, other.Password)
                   && string.Equals(Alias, other.Alias)
                   && (Certificate == other.Certificate || (Certificate != null && other.Certificate != null && Certificate.SequenceEqual(other.Certificate)))
                   && IsCertificateVerified.Equals(other.IsCertificateVerified)
                   && Equals(CyberArkLocation, other.CyberArkLocation);
        }

        public override int GetHashCode()
        {
            // Folds in each field by multiplying the running value by 397 and XORing the next
            // hash, using 1 for null. The certificate adds only its length, which equal byte
            // arrays always share.
            return ((((((int)CredentialType * HashBase ^ (Alias != null ? Alias.GetHashCode() : 1)) * HashBase ^
                (UserName != null ? UserName.GetHashCode() : 1)) * HashBase ^
                (Password != null ? Password.GetHashCode() : 1)) * HashBase ^
                (Certificate != null ? Certificate.Length : 1)) * HashBase ^
                IsCertificateVerified.GetHashCode()) * HashBase ^
                (CyberArkLocation != null ? CyberArkLocation.GetHashCode() : 1);
        }

        public IEnumerable<ISecurable> Securables { get; set; }

        public bool CyberArkTypeRequestedButNotLicensed { get; set; }
    }
}
