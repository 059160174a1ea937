/*
 * Converts extraction rules and field definitions between model objects and their flat
 * serializable forms, in both directions. Export checks the concrete model subclass and copies
 * only the members that kind uses. Import goes through DTOs: AutoMapper copies same-named members,
 * property references are resolved through an IExtractionRulePropertyResolver taken from the
 * service locator, and MetaDataBuilder builds the model objects. Older field type names are
 * rewritten to current ones on import, so files in the older format still load.
 */
using CydeTec.Core;
using CydeTec.Core.StringUtils;
using CydeTec.Model.MetaData;
using CydeTec.Model.MetaData.Dto;
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CydeTec.IO.Metadata
{
    internal static partial class SerializeableMetadataMapper
    {
        /// <summary>
        /// Older field type names that are still accepted on import; the wrapper's rule-type check
        /// also lists two of them.
        /// </summary>
        internal const string OldClassificationType = "Classification";
        internal const string OldFirstValueType = "First value";
        internal const string OldFirstMatchingRuleType = "First matching rule";
        internal const string OldAllMatchingRuleType = "All matching rules";
        /// <summary>
        /// Property group Id given to a connector property whose name the resolver cannot find, so
        /// that the property is kept as a custom one.
        /// </summary>
        private const int CustomPropertyIdForOldSharepointConnectorProperty = 2;

        public static IEnumerable<SerializeableExtractionRule> Map(IEnumerable<ExtractionRule> original)
        {
            // Lazy: each rule is converted only when the result is enumerated.
            return original.Select(Map);
        }

        /// <summary>
        /// Used when exporting Rules in a MetaData File: the Type is the rule's class, and each kind
        /// of rule fills the members that import reads back for that class.
        /// </summary>
        public static SerializeableExtractionRule Map(ExtractionRule original)
        {
            var rule = new SerializeableExtractionRule
            {
                Id = original.Id,
                Name = original.Name,
                Description = original.Description,
                Type = original.Class,
                DataType = original.DataType.ToString(),
                DataSubType = original.DataSubType,
                MaskingPart = original.MaskingPart,
                MaskingPercentage = original.MaskingPercentage
            };

            // Only the first matching branch runs. Rules of any other kind keep just the common
            // members set above.
            if (original is KeywordRule keywordRule)
            {
                rule.Keywords = keywordRule.ExtractionArguments;
            }
            else if (original is RegexRule regexRule)
            {
                rule.Expression = regexRule.Expression;
                rule.CaptureIndex = regexRule.CaptureIndex;
                rule.CaseSensitive = regexRule.CaseSensitive;
            }
            else if (original is PropertyRule propertyRule)
            {
                // A missing property or group becomes 0, which import reads as not set.
                rule.PropertyId = propertyRule.Property?.Id ?? 0;
                rule.CustomPropertyName = propertyRule.CustomPropertyName;
                rule.CustomPropertyTypeId = propertyRule.CustomPropertyGroup?.Id ?? 0;
                // Connector properties export the unique name into ConnectorPropertyName, and all
                // other property rules export it into FilePropertyId; these are the members
                // ResolveProperty reads for each Type.
                if (original.Class == "connectorProperty")
                {
                    rule.ConnectorPropertyName = propertyRule.Property?.UniqueName;
                }
                else
                {
                    rule.FilePropertyId = propertyRule.Property?.UniqueName;
                }
            }

            return rule;
        }

        public static IEnumerable<ExtractionRule> Map(IEnumerable<SerializeableExtractionRule> original)
        {
            // The resolver is fetched once, but Select is lazy, so each rule's property is
            // resolved only when the result is enumerated.
            var propertyResolver = ServiceLocator.Current.GetService<IExtractionRulePropertyResolver>();
            return original.Select(s => Map(s, propertyResolver));
        }

        public static ExtractionRule Map(SerializeableExtractionRule original, IExtractionRulePropertyResolver propertyResolver)
        {
            return MetaDataBuilder.BuildExtractionRule(MapToDto(original, propertyResolver));
        }

        private static ExtractionRuleDto MapToDto(SerializeableExtractionRule original, IExtractionRulePropertyResolver propertyResolver)
        {
            int propertyId;
            string customPropertyName;
            int customPropertyTypeId;
            ResolveProperty(original, propertyResolver, out propertyId, out customPropertyName, out customPropertyTypeId);

            RuleDataType dataType;
            // Case-insensitive parse; a missing or unknown data type name falls back to String
            // instead of failing.
            if (!Enum.TryParse(original.DataType, true, out dataType))
                dataType = RuleDataType.String;

            string dataSubType = original.DataSubType;

            // AutoMapper copies same-named members first, and the lines below overwrite the
            // members that need parsing or resolving.
            var ruleDto = Mapper.Map<ExtractionRuleDto>(original);
            ruleDto.DataType = dataType;
            ruleDto.DataSubType = dataSubType;
            ruleDto.Property = new PropertyDto { Id = propertyId };
            // A group Id of 0 or less means no group, for example for a standard property resolved
            // by Id.
            ruleDto.PropertyGroup = (customPropertyTypeId > 0) ? new PropertyGroupDto { Id = customPropertyTypeId } : null;
            ruleDto.CustomPropertyName = customPropertyName;
            return ruleDto;
        }

        private static void ResolveProperty(SerializeableExtractionRule original, IExtractionRulePropertyResolver propertyResolver,
            out int propertyId, out string customPropertyName, out int customPropertyTypeId)
        {
            // These defaults mean no property, and rules that are not property rules keep them.
            propertyId = 0;
            customPropertyName = null;
            customPropertyTypeId = 0;

            if (original.Type != "property" && original.Type != "connectorProperty")
            {
                // do nothing
                return;
            }

            // Resolution order: a positive standard property Id wins, then a custom property name
            // with its group, and last a lookup of the exported unique name by property class.
            if (original.PropertyId > 0)
            {
                // Is a standard property
                propertyResolver.GetById(original.PropertyId);
                propertyId = original.PropertyId;
                return;
            }

            if (!string.IsNullOrEmpty(original.CustomPropertyName))
            {
                customPropertyName = original.CustomPropertyName;
                customPropertyTypeId = original.CustomPropertyTypeId;
                return;
            }

            if (original.Type == "property")
            {
                // check for Windows File Property
                var fileProperty = propertyResolver.GetByClassAndUniqueName("Windows File Property", original.FilePropertyId);
                // A Windows file property that cannot be found stops the mapping with
                // ArgumentException.
                if (fileProperty != null)
                {
                    //file property type already exists
                    propertyId = fileProperty.Id;
                }
                else
                {
                    //no point checking for connector property as windows file property type has world scope
                    throw new ArgumentException(string.Format("Windows File Property [{0}] cannot be resolved", original.FilePropertyId));
                }
            }
            else
            {
                // property is CONNECTOR, try to find the property of its class
                var connectorProperty = propertyResolver.GetByClassAndUniqueName("SharePoint Property", original.ConnectorPropertyName);
                if (connectorProperty != null)
                {
                    propertyId = connectorProperty.Id;
                }
                else
                {
                    // An unknown connector property is kept by name as a custom property; for
                    // example, ConnectorPropertyName "X" becomes custom property "X" with group Id
                    // 2.
                    customPropertyName = original.ConnectorPropertyName;
                    customPropertyTypeId = CustomPropertyIdForOldSharepointConnectorProperty;
                }
            }
        }

        public static IEnumerable<SerializeableFieldDefinition> Map(IEnumerable<FieldDefinition> original)
        {
            // Iterator: fields are converted one at a time as the caller enumerates, so an
            // unexpected field type throws during enumeration, not when this method is called.
            foreach (var field in original)
            {
                yield return Map(field);
            }
        }

        public static IEnumerable<FieldDefinition> Map(IEnumerable<SerializeableFieldDefinition> original)
        {
            foreach (var field in original)
            {
                yield return Map(field);
            }
        }

        /// <summary>
        /// Used when exporting Fields in a MetaData File
        /// </summary>
        public static SerializeableFieldDefinition Map(FieldDefinition original)
        {
            // Defaults stay for the members a field's kind does not use: an empty rule list, empty
            // taxonomy strings and no choices.
            List<SerializeableExtractionRule> rules = new List<SerializeableExtractionRule>();
            string taxonomyName = string.Empty;
            string taxonomyPath = string.Empty;
            FieldMatchingMode matchStrategy = default(FieldMatchingMode);
            int maxValues = 0;
            bool isRestricted = false;
            IEnumerable<string> choices = null;
            bool isRuleDataTypeEnforced = false;
            int beforeProximity = 0;
            int afterProximity = 0;
            SerializeableExtractionRule valueRule = null;

            if (original is RuleFieldDefinition)
            {
                var original_ruleField = original as RuleFieldDefinition;

                rules.AddRange(original_ruleField.Rules.Select(Map));
                matchStrategy = original_ruleField.MatchStrategy;
                maxValues = original_ruleField.MaxValues;
                isRuleDataTypeEnforced = original_ruleField.IsRuleDataTypeEnforced;

                // Checked inside the rule branch, so a multi-value field gets the rule members as
                // well as the proximity settings and the value rule.
                if (original is MultiValueRuleFieldDefinition)
                {
                    var original_multiValueRuleField = original as MultiValueRuleFieldDefinition;
                    beforeProximity = original_multiValueRuleField.BeforeProximity;
                    afterProximity = original_multiValueRuleField.AfterProximity;
                    // A missing value rule stays null, which import turns into a DTO with Id -1.
                    valueRule = (original_multiValueRuleField.ValueRule == null) ? null : Map(original_multiValueRuleField.ValueRule);
                }
            }
            else if (original is ClassificationFieldDefinition)
            {
                taxonomyName = (original as ClassificationFieldDefinition).TaxonomyName;
                taxonomyPath = (original as ClassificationFieldDefinition).TaxonomyPath;
            }
            else if (original is MarkupFieldDefinition)
            {
                isRestricted = (original as MarkupFieldDefinition).IsRestricted;
                choices = (original as MarkupFieldDefinition).Choices;
            }
            else                 // Unexpected field type: Value, MultiValue etc - which are placeholder, base classes.
            {
                // Only rule, classification and markup fields can be exported; any other kind
                // throws.
                throw new ANException(string.Format("Field definition has unexpected field type: '{0}'", original.FieldType));
            }

            return new SerializeableFieldDefinition
            {
                Id = original.Id,
                Name = original.Name,
                Description = original.Description,
                FieldType = original.FieldType,

                IsForClassification = original.IsForClassification,
                IsForOlapReporting = original.IsForOlapReporting,
                IsForManagementReporting = original.IsForManagementReporting,
                IsForMarkup = original.IsForMarkup,
                IsMandatory = original.IsMandatory,

                MatchStrategy = matchStrategy,
                MaxValues = maxValues,
                Rules = rules,
                IsRuleDataTypeEnforced = isRuleDataTypeEnforced,
                BeforeProximity = beforeProximity,
                AfterProximity = afterProximity,
                ValueRule = valueRule,

                TaxonomyName = taxonomyName,
                TaxonomyNode = taxonomyPath,
                IsRestricted = isRestricted,
                Choices = (choices != null) ? choices.ToList() : null,
            };
        }


        public static FieldDefinition Map(SerializeableFieldDefinition original)
        {
            // AutoMapper fills the DTO first; each case then sets the members that depend on the
            // field type.
            var field = Mapper.Map<FieldDefinitionDto>(original);

            switch (original.FieldType)
            {
                case "Best matching rule":
                case "Any matching rules":
                case OldFirstValueType:
                case OldFirstMatchingRuleType:
                case OldAllMatchingRuleType:
                    field.Rules = MapRules(original.Rules);
                    // Older names map to current types: "First value" becomes "Best matching rule"
                    // with the FirstValues strategy and MaxValues 1, "First matching rule" becomes
                    // "Best matching rule", and "All matching rules" becomes "Any matching rules".
                    if (original.FieldType == OldFirstValueType)
                    {
                        field.Type = "Best matching rule";
                        field.MatchStrategy = FieldMatchingMode.FirstValues.ToString();
                        field.MaxValues = 1;
                    }
                    else if (original.FieldType == OldFirstMatchingRuleType)
                    {
                        field.Type = "Best matching rule";
                    }
                    else if (original.FieldType == OldAllMatchingRuleType)
                    {
                        field.Type = "Any matching rules";
                    }
                    return MetaDataBuilder.BuildFieldDefinition(field);

                case "Proximity matching rules":
                case "Multiple matching rules":
                    // Both names build a proximity field, and the value rule is looked up among
                    // this field's own mapped rules.
                    field.Type = "Proximity matching rules";
                    field.Rules = MapRules(original.Rules);
                    field.ValueRule = MapMultiValueRule(original.ValueRule, field.Rules);
                    return MetaDataBuilder.BuildFieldDefinition(field);

                case "First value classification":
                case "All values classification":
                case OldClassificationType:

                    // Taxonomy name and node come only from the AutoMapper copy; the old
                    // "Classification" name becomes "All values classification".
                    if (original.FieldType == OldClassificationType)
                    {
                        field.Type = "All values classification";
                    }

                    return MetaDataBuilder.BuildFieldDefinition(field);

                case "Manual markup":
                    return MetaDataBuilder.BuildFieldDefinition(field);

                // Any other type name, null included, stops the import of this field.
                default: // Unrecognised field type
                    throw new ANException(string.Format("Field definition has unexpected field type: '{0}'", original.FieldType));
            }
        }

        private static IEnumerable<ExtractionRuleDto> MapRules(ICollection<SerializeableExtractionRule> rules)
        {
            // A resolver is fetched on each call, and ToList makes every rule, and so every
            // property lookup, run now.
            var propertyResolver = ServiceLocator.Current.GetService<IExtractionRulePropertyResolver>();
            return rules.Select(r => MapToDto(r, propertyResolver)).ToList();
        }

        private static ExtractionRuleDto MapMultiValueRule(SerializeableExtractionRule source,
            IEnumerable<ExtractionRuleDto> rules)
        {
            // With a value rule, its Id must be among the field's rules or First throws
            // InvalidOperationException; without one, a DTO with Id -1 means no value rule.
            return (source != null)
                ? rules.First(r => r.Id == source.Id)
                : new ExtractionRuleDto { Id = -1 };
        }
    }
}
