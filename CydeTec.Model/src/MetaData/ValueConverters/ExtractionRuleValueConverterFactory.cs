/*
 * Maps extraction rules to their value converters. Standard converters are keyed by RuleDataType,
 * but converters whose type is NationalIdentifier are left out of that map. National identifier
 * validators are keyed instead by their assembly name and class name pair. A lookup by rule tries
 * the data type first and then falls back to that pair.
 */
using CydeTec.Core;
using CydeTec.Core.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CydeTec.Model.MetaData.ValueConverters
{
    public class ExtractionRuleValueConverterFactory : IExtractionRuleValueConverterFactory
    {
        private readonly IDictionary<RuleDataType, IExtractionRuleValueConverter> _converters;
        /// <summary>
        /// Tuple keys compare by value, so a new tuple built from a rule's names finds the matching
        /// entry. Two validators with the same pair make the constructor throw.
        /// </summary>
        private readonly IDictionary<Tuple<string, string>, IExtractionRuleValueConverter> _nationalIdentifierValidators;

        public ExtractionRuleValueConverterFactory(IEnumerable<IExtractionRuleValueConverter> converters, 
                                                   IEnumerable<INationalIdentifierValidator> nationalIdentifierValidators)
        {
            Guard.ArgumentNullOrEmpty(converters, "converters");
            // ToDictionary throws ArgumentException if two converters share a DataType, so each
            // type can be registered only once.
            _converters = converters.Where(c => c.DataType != RuleDataType.NationalIdentifier)
                                    .ToDictionary(n => n.DataType, n => n);
            
            //Collect all National Identifier Validator
            _nationalIdentifierValidators = nationalIdentifierValidators.ToDictionary(n => new Tuple<string, string>(n.AssemblyName, n.ClassName), n => n.RuleValueConverter);
        }

        /// <summary>
        /// A lookup by type alone never finds NationalIdentifier, because those converters were
        /// filtered out in the constructor. It throws ArgumentException for that type and for any
        /// unregistered type.
        /// </summary>
        public IExtractionRuleValueConverter Get(RuleDataType dataType)
        {
            if (!_converters.ContainsKey(dataType))
            {
                throw new ArgumentException(string.Format("No converter for '{0}' rules has been registered.", dataType.GetDescription()), "dataType");
            }

            return _converters[dataType];
        }

        public IExtractionRuleValueConverter Get(ExtractionRule rule)
        {
            // Standard validators
            if (_converters.ContainsKey(rule.DataType))
                return _converters[rule.DataType];

            // Custom National Indenfier Validator
            var tuple = new Tuple<string, string>(rule.NationalIdentifierValidator.AssemblyName, rule.NationalIdentifierValidator.ClassName);
            // Reached only when the rule's DataType has no standard converter; an unknown pair
            // falls through to the ArgumentException below.
            if (_nationalIdentifierValidators.ContainsKey(tuple))
                return _nationalIdentifierValidators[tuple];

            // not found
            throw new ArgumentException(string.Format("No converter for '{0}' rule has been registered.", rule), "rule");
        }
    }
}
