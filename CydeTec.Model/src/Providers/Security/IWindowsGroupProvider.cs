using System.Collections.Generic;
using System.Security.Principal;

namespace CydeTec.Model.Providers.Security
{
    /// <summary>
    /// Windows group and user lookups by name or SID.
    /// </summary>
    public interface IWindowsGroupProvider
    {
        IEnumerable<string> GetGroupsForUser(string userName);

        IEnumerable<string> GetUsersForGroup(string group);

        /// <summary>
        /// Returns an enumerable containing all group Sid names for a given user
        /// </summary>
        /// <param name="userName">The user name for which to retrieve group name</param>
        /// <returns>Enumerable of group SIDs</returns>
        IEnumerable<string> GetGroupSidsForUser(string userName, bool addContextForBuiltInGroups);

        /// <summary>
        /// The built-in group context is off by default here, but GetGroupSidsForUser requires it
        /// to be passed.
        /// </summary>
        string GetPrincipalSid(string principalName, bool addContextForBuiltInGroups = false);

        bool IsInGroup(IPrincipal principal, string groupName);

        bool IsGroup(string groupName);

        bool IsUser(string userName);

        bool IsDirectoryEntry(string entryName);

        string FullyQualifiedName(string name);
    }
}
