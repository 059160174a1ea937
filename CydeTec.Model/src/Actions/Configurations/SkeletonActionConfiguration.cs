/*
 * Minimal configuration for skeleton actions, carrying only the action type the factory sets; its
 * naming and summary calls both throw NotSupportedException.
 */
using System;
using Index = CydeTec.Model.Actions.ActionConfigurationPropertyIndex;

namespace CydeTec.Model.Actions.Configurations
{
    public class SkeletonActionConfiguration : ActionConfiguration
    {
        public override string GenerateName()
        {
            throw new NotSupportedException();
        }

        public override string GetOptionsSummary()
        {
            throw new NotSupportedException();
        }
    }
}
