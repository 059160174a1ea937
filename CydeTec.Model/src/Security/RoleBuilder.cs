/*
 * Creates RoleMapping and AspNetRole objects from Windows account names and role names, turning
 * each role name into the matching Role value. The string-based RoleMapping overload builds its
 * role through Build(roleName) first.
 */
using System;
using CydeTec.Core;

namespace CydeTec.Model.Security
{
    public static class RoleBuilder
    {
        public static RoleMapping Build(string windowsUsername,
            string windowsGroupName, string roleName)
        {
            return Build(windowsUsername, windowsGroupName, Build(roleName));
        }

        public static RoleMapping Build(string windowsUsername,
            string windowsGroupName, AspNetRole role)
        {
            Guard.ArgumentNull(role, "Role");
            // At least one of the two account names is required. When both are given the username
            // wins and the mapping is a user: ("svc", "Staff") gives AccountName "svc" with
            // IsGroup false, while ("", "Staff") gives "Staff" as a group.
            Guard.EitherOrArgumentsRequired(windowsUsername, windowsGroupName, "windowsUsername", "windowsGroup");

            string accountName = (String.IsNullOrEmpty(windowsUsername)) ? windowsGroupName : windowsUsername;
            bool isGroup = String.IsNullOrEmpty(windowsUsername);

            return new RoleMapping(accountName, isGroup, role);
        }

        public static AspNetRole Build(string name)
        {
            // Roles built by name alone all get the same Id, and AspNetRole equality and hashing
            // compare only Id.
            var emptyGuid = Guid.Empty;
            return Build(emptyGuid.ToString(), name);
        }

        public static AspNetRole Build(string id, string name)
        {
            Guard.ArgumentNullOrEmpty(name, "Name");

            Role role;
            // Names match the four AspNetRole constants ignoring case, but Name keeps the caller's
            // spelling. Any other name throws ArgumentException.
            if (name.Equals(AspNetRole.SystemAdministrator, StringComparison.InvariantCultureIgnoreCase))
            {
                role = Role.SysAdmin;
            }
            else if (name.Equals(AspNetRole.AnAdministrator, StringComparison.InvariantCultureIgnoreCase))
            {
                role = Role.ANAdmin;
            }
            else if (name.Equals(AspNetRole.InformationManager, StringComparison.InvariantCultureIgnoreCase))
            {
                role = Role.InfoMgr;
            }
            else if (name.Equals(AspNetRole.Reviewer, StringComparison.InvariantCultureIgnoreCase))
            {
                role = Role.Reviewer;
            }
            else
            {
                throw new ArgumentException("Name does not map to a valid role", "name");
            }

            return new AspNetRole()
            {
                Id = id,
                Name = name,
                Role = role
            };
        }
    }
}
