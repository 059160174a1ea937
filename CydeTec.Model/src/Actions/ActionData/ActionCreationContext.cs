/*
 * Carries the optional work package id supplied when an action is created.
 */
namespace CydeTec.Model.Actions.ActionData
{
    public class ActionCreationContext : IActionCreationContext
    {
        public int? WorkPackageId { get; set; }
    }
}
