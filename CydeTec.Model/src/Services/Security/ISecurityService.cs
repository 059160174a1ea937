/*
 * Declares the security contract. It covers adding, validating, reading, updating and deleting
 * role mappings, reading roles for users and groups, and refreshing a principal's roles. It also
 * covers checking and qualifying account names, storing security principals, filtering documents
 * by security names and refreshing stored SIDs.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using CydeTec.Model.Security;

namespace CydeTec.Model.Services.Security
{
    public interface ISecurityService
    {
        void AddRoleMapping(RoleMapping roleMapping);
        string ValidateRoleMapping(string accountName, bool isGroup);
        IEnumerable<RoleMapping> GetRoleMappings();
        RoleMapping GetRoleMapping(string accountName);
        IEnumerable<AspNetRole> GetAllRoles();
        IEnumerable<string> GetRoles(string username);
        IEnumerable<string> GetGroupRoles(string groupName);
        /// <summary>
        /// forcedSyncDate is nullable.
        /// </summary>
        void UpdateRoles(IPrincipal principal, DateTime? forcedSyncDate);

        string CheckName(string name, bool isGroup);

        string FullyQualifiedName(string name);

        void LookupOrInsertSecurityPrincipals(IEnumerable<SecurityPrincipal> principals);

        IEnumerable<SecuredFileInfo> FilterSecurityDocuments(IEnumerable<int> ids, string securityNames);

        void UpdateStoredSids();

        /// <summary>
        /// Deletion takes account names rather than ids.
        /// </summary>
        void DeleteRoleMapping(IEnumerable<string> accountNames);

        void UpdateRoleMapping(RoleMapping roleMapping);

        IEnumerable<RoleMapping> GetReportingGroups();
    }
}
