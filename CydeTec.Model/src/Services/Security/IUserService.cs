/*
 * Reads all users, reporting users or reviewers, looks a user up by id or name, and validates a
 * user name. It also saves users and the current user's profile.
 */
using System.Collections.Generic;
using CydeTec.Model.Security;

namespace CydeTec.Model.Services.Security
{
    public interface IUserService
    {
        IEnumerable<AspNetUser> GetUsers();
        IEnumerable<AspNetUser> GetReportingUsers();
        IEnumerable<AspNetUser> GetReviewers();
        AspNetUser GetUser(string id);
        /// <summary>
        /// verify defaults to true.
        /// </summary>
        AspNetUser GetUserByName(string username, bool verify = true);

        /// <summary>
        /// The id is optional and defaults to null.
        /// </summary>
        string ValidateUser(string username, string id = null);

        void AddOrUpdateUser(AspNetUser userInfo);

        void UpdateCurrentUserProfile(AspNetUser user);
    }
}
