using System;
using System.Security;
using System.Security.Permissions;

namespace CydeTec.Core.Permissions
{
    /// <summary>
    /// Declarative demand placed on service members that need the SysAdmin permission, written
    /// [SysAdminPermission(SecurityAction.Demand)].
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
    public sealed class SysAdminPermissionAttribute : CodeAccessSecurityAttribute
    {
        public SysAdminPermissionAttribute(SecurityAction action)
            : base(action)
        {
        }

        public override IPermission CreatePermission()
        {
            return new SecurityPermission(PermissionState.Unrestricted);
        }
    }
}
