/*
 * Holds the security read for a resource: an optional owner and a list of allow or deny
 * permissions, appended in order through AddPermission.
 */
using System.Collections.Generic;

namespace CydeTec.ConnectorsFramework
{
    public class SecurityInfo
    {
        public SecurityInfo()
        {
            _permissions = new List<Permission>();
        }

        public OwnerInfo Owner { get; set; }

        /// <summary>
        /// Exposes the underlying list itself, typed as IEnumerable, so entries show up as soon as
        /// they are added.
        /// </summary>
        public IEnumerable<Permission> Permissions
        {
            get { return _permissions; }
        }

        public void AddPermission(Permission permission)
        {
            _permissions.Add(permission);
        }

        private readonly IList<Permission> _permissions;
    }

    public class Permission
    {
        /// <summary>
        /// Id and Allow are fixed at construction, while Name, IsGroup and Rules can be filled in
        /// later.
        /// </summary>
        public Permission(string id, bool allow)
        {
            Id = id;
            Allow = allow;
        }

        public string Id { get; private set; }
        public string Name { get; set; }
        public bool IsGroup { get; set; }
        public bool Allow { get; private set; }
        /// <summary>
        /// Stored as an enumerator, so it can be walked only once per instance.
        /// </summary>
        public IEnumerator<string> Rules { get; set; }
    }
}
