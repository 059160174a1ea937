using System.Collections.Generic;
using CydeTec.Model.Security;

namespace CydeTec.Model.Data.Security
{
	/// <summary>
	/// Repository interface for manipulating the User table in the metadata
	/// database.
	/// </summary>
    public interface IUserRepository
    {
        /// <summary>
        /// Gets a list of users
        /// </summary>
        /// <returns></returns>
        IEnumerable<AspNetUser> GetUsers();

        /// <summary>
        /// Gets a user based on id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        AspNetUser GetUser(string id);

        /// <summary>
        /// Gets a user supplied by the user name
        /// </summary>
        /// <param name="username"></param>
		/// <param name="verify">Verify whether or not we can find a user before retrieving it</param>
        /// <returns></returns>
        AspNetUser GetUserByName(string username, bool verify = true);

		/// <summary>
		/// Updates the profile of the active user
		/// </summary>
		/// <param name="user"></param>
		void UpdateCurrentUserProfile(AspNetUser user);

		/// <summary>
		/// Validates a user and returns a string if they are eligible for login
		/// </summary>
		/// <param name="username"></param>
		/// <param name="id"></param>
		string ValidateUser(string username, string id = null);

        /// <summary>
        /// Adds a new user
        /// </summary>
        /// <param name="user"></param>
        void AddUser(AspNetUser user);

        /// <summary>
        /// Updates the given user's information
        /// </summary>
        /// <param name="userInfo"></param>
        void UpdateUser(AspNetUser userInfo);

        /// <summary>
        /// Takes a user name, not a user id.
        /// </summary>
        void AddDefaultUserNotificationSubscription(string userName);
    }
}
