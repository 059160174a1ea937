using System;
using System.Collections.Generic;
using CydeTec.Model.Security;

namespace CydeTec.Model.Data.Security
{
    /// <summary>
    /// Role mappings are found by user name or group plus role, or by one account name. Deleting
    /// one moves its users to the Basic role.
    /// </summary>
    public interface IRoleMappingRepository
    {
        /// <summary>
        /// Adds a new RoleMap to the configuration database
        /// </summary>
        /// <param name="roleMap"></param>
        void AddRoleMapping(RoleMapping roleMap);

        /// <summary>
        /// Gets a RoleMapping based on its windowsUsername OR windowsGroup and a roleName
        /// </summary>
        /// <param name="windowsUsername"></param>
        /// <param name="windowsGroup"></param>
        /// <param name="roleName"></param>
        /// <returns></returns>
        RoleMapping GetRoleMapping(string windowsUsername, string windowsGroup, string roleName);

        /// <summary>
        /// Gets a RoleMap based on the account or domain name (passed in as the same value)
        /// </summary>
        /// <param name="accountName"></param>
        /// <returns></returns>
        RoleMapping GetRoleMapping(string accountName);

        /// <summary>
        /// Gets all Role Maps from the configuration database
        /// </summary>
        /// <returns></returns>
        IEnumerable<RoleMapping> GetRoleMappings();

        /// <summary>
        /// Returns the date the RoleMappings table was last updated
        /// </summary>
        /// <returns></returns>
        DateTime LastRoleMappingUpdate();

		/// <summary>
		/// Retrieves the date that a user was last updated in the AspNetUsers table.
		/// Returns an empty date if the user doesnt exist.
		/// </summary>
		/// <returns></returns>
		DateTime GetLastUserUpdateDate(string username);

        /// <summary>
        /// Updates the date that a user was last updated in the AspNetUsers table.
        /// </summary>
        void UpdateLastUserUpdateDate(string username);

        /// <summary>
        /// Deletes the corresponding RoleMap with the given account name and assigns all users that where in this role to the default "Basic" role
        /// </summary>
        /// <param name="accountNames"></param>
        void DeleteRoleMapping(IEnumerable<string> accountNames);

        /// <summary>
        /// Updates a role mapping in the configuration database
        /// </summary>
        /// <param name="roleMapping"></param>
        void UpdateRoleMapping(RoleMapping roleMapping);
    }
}
