/*
 * Exposes the optional work package that an action is created under.
 */
using CydeTec.Model.Security;

namespace CydeTec.Model.Actions.ActionData
{
    public interface IActionCreationContext
    {
        int? WorkPackageId { get; }
    }
}
