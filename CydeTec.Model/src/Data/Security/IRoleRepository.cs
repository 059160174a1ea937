using System.Collections.Generic;
using CydeTec.Model.Security;

namespace CydeTec.Model.Data.Security
{
	/// <summary>
	/// Repository interface for manipulating the Role table in the metadata
	/// database.
	/// </summary>
	public interface IRoleRepository
	{
		/// <summary>
		/// Clears the specified user's current list
		/// of roles.
		/// </summary>
		/// <param name="userName"></param>
		void ClearExistingRolesForUser(string userName);

		/// <summary>
		/// Adds a user to a list of roles.
		/// NOTE: You MUST call ClearExisitngRolesForUser AND ValidateUser
		///       before this method is usable.
		/// </summary>
		/// <param name="userName"></param>
		/// <param name="roles"></param>
		void AddUserToRoles(string userName, IEnumerable<string> roles);

		/// <summary>
		/// Removes a specific role from the given user.
		/// </summary>
		/// <param name="username"></param>
		/// <param name="roleName"></param>
		void RemoveUserFromRole(string username, string roleName);

		/// <summary>
		/// Gets all roles possibly being used by the application
		/// </summary>
		/// <returns></returns>
		IEnumerable<AspNetRole> GetAllRoles();

        /// <summary>
        /// Returns a list of roles for the given user if any exist.
        /// </summary>
        /// <param name="username">the user to retrieve roles for</param>
        /// <returns>a list of role names</returns>
        IEnumerable<string> GetRoles(string username);
	}
}
