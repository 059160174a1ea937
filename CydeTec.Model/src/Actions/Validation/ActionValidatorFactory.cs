/*
 * Maps each action type to the validator that lists it in SupportedTypes. Get returns that
 * validator, or null for a type none of them covers.
 */
using CydeTec.Core;
using System.Collections.Generic;

namespace CydeTec.Model.Actions.Validation
{
    public class ActionValidatorFactory : IActionValidatorFactory
    {
        private readonly IDictionary<ActionType, IActionValidator> _validators;

        public ActionValidatorFactory(IEnumerable<IActionValidator> validators)
        {
            Guard.NotNull(() => validators, validators);
            _validators = new Dictionary<ActionType, IActionValidator>();

            // Dictionary.Add throws when two validators claim the same action type.
            validators.ForEach(v =>
                v.SupportedTypes.ForEach(t => _validators.Add(t, v)));
        }

        public IActionValidator Get(ActionType actionType)
        {
            if (!_validators.ContainsKey(actionType))
                return null;

            return _validators[actionType];
        }
    }
}
