/*
 * A hasher computes a HashIdentifier for configurations of the action types it supports. The
 * provider picks the hasher for a given action type.
 */
using CydeTec.Model.Data;
using System.Collections.Generic;

namespace CydeTec.Model.Actions.Configurations
{
    public interface IActionConfigurationHasher
    {
        IEnumerable<ActionType> SupportedTypes { get; }
        HashIdentifier CalculateHash(ActionConfiguration configuration);
    }

    public interface IActionConfigurationHasherProvider
    {
        IActionConfigurationHasher Get(ActionType actionType);
    }
}
