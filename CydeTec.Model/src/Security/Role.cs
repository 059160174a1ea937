using System.ComponentModel;

namespace CydeTec.Model.Security
{
    /// <summary>
    /// Identifies the list of roles that can be assigned to a user.
    /// </summary>
    public enum Role
    {
        /// <summary>
        /// System administrators can view settings, perform imports, manage backups and view transaction logs.
        /// Can only be granted by someone with SysAdmin rights.
        /// </summary>
        [Description("System Administrator")]
        SysAdmin,
        /// <summary>
        /// Can manage settings around analysis, tasks, storage, etc.
        /// </summary>
        [Description("AN Administrator")]
        ANAdmin,
        /// <summary>
        /// Can define new actions, configure settings that the AN admins can't.
        /// </summary>
        [Description("Information Manager")]
        InfoMgr,
        /// <summary>
        /// Can view all the pages and use the exports, etc. This is the default option when no roles have been assigned.
        /// </summary>
        [Description("Reviewer")]
        Reviewer
    }
}
