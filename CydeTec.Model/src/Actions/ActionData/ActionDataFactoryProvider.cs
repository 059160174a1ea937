/*
 * Builds a lookup from action type to the factory that handles it, using every factory passed in,
 * and hands out the factory for a requested type.
 */
using CydeTec.Core;
using CydeTec.Model.Actions.Configurations;
using CydeTec.Model.Data.Reporting;
using System;
using System.Collections.Generic;

namespace CydeTec.Model.Actions.ActionData
{
    public class ActionDataFactoryProvider : IActionDataFactoryProvider
    {
        private IDictionary<ActionType, IActionDataFactory> _factories;

        public ActionDataFactoryProvider(IEnumerable<IActionDataFactory> factories)
        {
            Guard.NotNull(() => factories, factories);

            _factories = new Dictionary<ActionType, IActionDataFactory>();

            foreach (var factory in factories)
            {
                foreach (var supportedType in factory.SupportedActionTypes)
                {
                    // Dictionary.Add throws ArgumentException on a duplicate key, so two factories
                    // claiming the same action type make construction fail.
                    _factories.Add(supportedType, factory);
                }
            }
        }

        public IActionDataFactory Get(ActionType actionType)
        {
            if (_factories.ContainsKey(actionType))
            {
                return _factories[actionType];
            }

            // A type that no factory claimed is rejected here rather than returning null.
            throw new ArgumentException(string.Format("Action Type is not supported: {0}", actionType), "actionType");
        }
    }
}
