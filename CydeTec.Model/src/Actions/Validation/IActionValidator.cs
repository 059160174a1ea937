/*
 * A validator checks action data for the action types it supports and returns false along with a
 * message. The factory returns the validator for an action type.
 */
using System.Collections.Generic;
using CydeTec.Model.Actions.ActionData;

namespace CydeTec.Model.Actions.Validation
{
    public interface IActionValidator
    {
        System.Collections.Generic.IEnumerable<ActionType> SupportedTypes { get; }
        bool Validate(IActionData actionData, out string message);
    }

    public interface IActionValidatorFactory
    {
        IActionValidator Get(ActionType actionType);
    }
}
