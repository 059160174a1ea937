/*
 * Links one Windows account name, marked as user or group, to a set of AspNetRoles. Roles are held
 * in a HashSet, so membership follows AspNetRole equality, while the mapping itself is identified
 * by AccountName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CydeTec.Core;
using CydeTec.Core.Utilities;

namespace CydeTec.Model.Security
{
    public class RoleMapping : IComparable<RoleMapping>
    {
        private readonly HashSet<AspNetRole> _aspNetRoles;

        public RoleMapping(string accountName, bool isGroup)
        {
            Guard.ArgumentNullOrEmpty(accountName, "accountName");

            IsGroup = isGroup;
            AccountName = accountName;
            _aspNetRoles = new HashSet<AspNetRole>();
        }

        public RoleMapping(string accountName, bool isGroup, AspNetRole role)
            : this(accountName, isGroup)
        {
            AddRole(role);
        }

        public string AccountName { get; private set; }

        public bool IsGroup { get; private set; }

        public void AddRole(AspNetRole role)
        {
            Guard.ArgumentNull(role, "role");

            // A role with the same Id as one already held is not added again, even if its Name
            // differs.
            _aspNetRoles.Add(role);
        }

        public IEnumerable<AspNetRole> AspNetRoles
        {
            get { return _aspNetRoles; }
        }

        public string AccountType
        {
            get { return IsGroup ? "Group" : "User"; }
        }

        public bool IsInRole(Role role)
        {
            // Role names are compared with case-sensitive equality against the Role's description,
            // whereas RoleBuilder accepts names in any case.
            return AspNetRoles.Select(r => r.Name).Contains(role.GetDescription());
        }

        #region Equality + Comparison

        /// <summary>
        /// Equality and hashing use the exact, case-sensitive AccountName, but CompareTo ignores
        /// case. So "Staff" and "staff" sort as equal yet are distinct in sets.
        /// </summary>
        public override int GetHashCode()
        {
            return AccountName.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return obj is RoleMapping && Equals(obj as RoleMapping);
        }

        public bool Equals(RoleMapping other)
        {
            return AccountName.Equals(other.AccountName);
        }

        public override string ToString()
        {
            // Each role is rendered by AspNetRole.ToString, giving for example Roles: (Id: 1;
            // Name: Reviewer).
            return string.Format("Account Name: {0}; Is Group: {1}; Roles: ({2})",
                AccountName, IsGroup, string.Join(";", AspNetRoles));
        }


        public int CompareTo(RoleMapping other)
        {
            Guard.ArgumentNull(other, "other");

            return string.Compare(AccountName, other.AccountName, StringComparison.InvariantCultureIgnoreCase);
        }

        #endregion
    }
}
