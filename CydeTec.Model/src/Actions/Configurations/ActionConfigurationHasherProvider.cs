/*
 * Builds a lookup from each action type to the hasher that lists it in SupportedTypes. Get then
 * returns that hasher, and throws ArgumentException for a type that no hasher covers.
 */
using CydeTec.Core;
using System;
using System.Collections.Generic;

namespace CydeTec.Model.Actions.Configurations
{
    public class ActionConfigurationHasherProvider : IActionConfigurationHasherProvider
    {
        private IDictionary<ActionType, IActionConfigurationHasher> _hashers;

        public ActionConfigurationHasherProvider(IEnumerable<IActionConfigurationHasher> hashers)
        {
            Guard.NotNull(() => hashers, hashers);
            _hashers = new Dictionary<ActionType, IActionConfigurationHasher>();

            // Dictionary.Add throws when two hashers claim the same type, so each type may be
            // listed by at most one hasher passed in here.
            foreach (var hasher in hashers)
                foreach (var supportedType in hasher.SupportedTypes)
                    _hashers.Add(supportedType, hasher);
        }

        public IActionConfigurationHasher Get(ActionType actionType)
        {
            if (_hashers.ContainsKey(actionType))
                return _hashers[actionType];

            throw new ArgumentException(string.Format("Action Type is not supported: {0}", actionType), "actionType");
        }
    }
}
