/*
 * Names a CyberArk secret by safe, folder and object. Equality is by value over those three
 * strings, so two locations compare and hash alike when all three match; Credential's equality
 * relies on this.
 */
namespace CydeTec.Model.CredentialManagement
{
    public class CyberArkLocation
    {
        private const int HashBase = 397;

        public string Safe { get; set; }

        public string Folder { get; set; }

        public string Object { get; set; }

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
            
            // The types must match exactly, so an instance of a subclass never equals a base
            // location.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((CyberArkLocation)obj);
        }

        private bool Equals(CyberArkLocation other)
        {
            return string.Equals(Safe, other.Safe) &&
                   string.Equals(Folder, other.Folder) &&
                   string.Equals(Object, other.Object);
        }

        public override int GetHashCode()
        {
            // Uses the same multiply-by-397 and XOR mix as Credential, with 1 for a null part.
            return ((Safe != null ? Safe.GetHashCode() : 1) * HashBase ^
                (Folder != null ? Folder.GetHashCode() : 1)) * HashBase ^
                (Object != null ? Object.GetHashCode() : 1);
        }
    }
}
