/*
 * Represents a security principal whose identity for equality and hashing is its Id alone, while
 * ordering uses type, then name, then Sid.
 */
using System;

namespace CydeTec.Model.Security
{
    public class SecurityPrincipal : IComparable<SecurityPrincipal>
    {
        /// <summary>
        /// The internal constructor leaves Id at 0 and the strings null until the properties are
        /// set.
        /// </summary>
        internal SecurityPrincipal()
        {
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public PrincipalType PrincipalType { get; set; }

        public string Sid { get; set; }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return obj is SecurityPrincipal && Equals(obj as SecurityPrincipal);
        }

        public bool Equals(SecurityPrincipal other)
        {
            return Id.Equals(other.Id);
        }

        public override string ToString()
        {
            return string.Format("Id: {0}; Name: {1}; Sid: {2}; PrincipalType: {3}", Id, Name, Sid, PrincipalType);
        }

        /// <summary>
        /// Groups sort before every other type, and other differing types follow enum order.
        /// Principals of the same type compare Name, then Sid, both ignoring case; for example, a
        /// group named Zeta precedes a user named Alpha.
        /// </summary>
        public int CompareTo(SecurityPrincipal other)
        {
            if (PrincipalType != other.PrincipalType)
            {
                if (PrincipalType == PrincipalType.Group) return -1;
                if (other.PrincipalType == PrincipalType.Group) return 1;
                return PrincipalType.CompareTo(other.PrincipalType);
            }

            var nameComparison = string.Compare(Name, other.Name, StringComparison.InvariantCultureIgnoreCase);
            return nameComparison != 0 ? nameComparison : string.Compare(Sid, other.Sid, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
