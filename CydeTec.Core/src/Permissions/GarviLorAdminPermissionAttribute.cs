/*
 * Declares a code access security attribute whose SecurityAction, once evaluated by the runtime,
 * is applied to the unrestricted SecurityPermission that CreatePermission returns.
 */
using System;
using System.Security;
using System.Security.Permissions;

namespace CydeTec.Core.Permissions
{
    /// <summary>
    /// Declarative demand placed on service members that need the GarviLorAdmin permission, written
    /// [GarviLorAdminPermission(SecurityAction.Demand)].
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
    public sealed class GarviLorAdminPermissionAttribute : CodeAccessSecurityAttribute
    {
        /// <summary>
        /// The base class stores the action, such as Demand, for the runtime to apply.
        /// </summary>
        public GarviLorAdminPermissionAttribute(SecurityAction action)
            : base(action)
        {
        }

        public override IPermission CreatePermission()
        {
            // A new unrestricted SecurityPermission is built on every call, regardless of the
            // action.
            return new SecurityPermission(PermissionState.Unrestricted);
        }
    }
}
