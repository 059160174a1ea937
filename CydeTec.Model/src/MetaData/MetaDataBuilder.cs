/*
 * Validates rule and field definitions that come from data-contract objects or database rows, and
 * turns them into concrete domain objects. A string type name selects the target class in a
 * switch, and a few guards check the members that class needs. AutoMapper copies the rest, so each
 * mapping must be configured before these methods run. Rules whose data type calls for national
 * identifier checking get a validator from the service locator.
 */
using CydeTec.Core;
using CydeTec.Model.Data.DbModel;
using CydeTec.Model.MetaData.Dto;
using CydeTec.Model.MetaData.ValueConverters;
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CydeTec.Model.MetaData
{
    public static class MetaDataBuilder
    {
        /// <summary>
        /// Rule class names matched against ExtractionRuleDto.Type and DbExtractionRule.ClassName.
        /// The two value classes are accepted only from database rows.
        /// </summary>
        public const string RegExClass = "regex";
        public const string FilePathRegExClass = "filePathRegex";
        public const string PropertyClass = "property";
        public const string ConnectorPropertyClass = "connectorProperty";
        public const string KeywordClass = "keyword";
        public const string SkeletonClass = "skeleton";
        public const string MultiValueClass = "multivalue";
        public const string SingleValueClass = "singlevalue";

        /// <summary>
        /// Field type names, matched exactly and case-sensitively against a field DTO's Type or a
        /// stored field's FieldType.
        /// </summary>
        public const string FirstValueClassificationType = "First value classification";
        public const string AllValuesClassificationType = "All values classification";
        public const string BestMatchingRuleType = "Best matching rule";
        public const string AnyMatchingRulesType = "Any matching rules";
        public const string ProximityMatchingRulesType = "Proximity matching rules";
        public const string OldMultipleMatchingRulesType = "Multiple matching rules";
        public const string MarkupType = "Manual markup";

        #region Extraction Rule

        /// <summary>
        /// Guards the shared members first and then lets the per-class builder check its own. A
        /// null dto or a blank name therefore fails before any type dispatch.
        /// </summary>
        public static ExtractionRule BuildExtractionRule(ExtractionRuleDto dto)
        {
            Guard.NotNull(() => dto, dto);
            Guard.ArgumentNullOrEmpty(dto.Name, "name");
            Guard.ArgumentNullOrEmpty(dto.Type, "classname");
            Guard.ArgumentNotGreaterThanZero((int)dto.DataType, "dataType");

            ExtractionRule rule;

            switch (dto.Type)
            {
                case RegExClass:
                case FilePathRegExClass:
                    rule = BuildRegexRule(dto);
                    break;
                case KeywordClass:
                    rule = BuildKeywordRule(dto);
                    break;
                case PropertyClass:
                case ConnectorPropertyClass:
                    rule = BuildPropertyRule(dto);
                    break;
                default:
                    throw new ArgumentException("Did not recognize rule type", "classname");
            }

            // Relies on the enum ordering. Any data type at or past NationalIdentifier looks up a
            // validator by DataSubType and is then collapsed to NationalIdentifier itself, so the
            // sub-type survives only through the chosen validator.
            if (rule.DataType >= RuleDataType.NationalIdentifier)
            {
                var nationalIdentifierFactory = Core.ServiceLocator.Current.GetService<INationalIdentifierValidatorFactory>();
                rule.NationalIdentifierValidator = nationalIdentifierFactory.Get(dto.DataSubType);
                rule.DataType = RuleDataType.NationalIdentifier;
            }

            return rule;
        }

        private static RegexRule BuildRegexRule(ExtractionRuleDto dto)
        {
            Guard.ArgumentNullOrEmpty(dto.Expression, "expression");
            // The second guard catches whitespace-only text such as "   ", which passes the first
            // guard.
            Guard.ArgumentNullOrEmpty(dto.Expression.Trim(), "expression");
            Guard.ArgumentNegative(dto.CaptureIndex, "captureIndex");

            return Mapper.Map<RegexRule>(dto);
        }

        private static KeywordRule BuildKeywordRule(ExtractionRuleDto dto)
        {
            // Passes when either source of keywords is present. Null or empty Keywords together
            // with blank KeywordArgs throws.
            if ((dto.Keywords == null || !dto.Keywords.Any()) && string.IsNullOrWhiteSpace(dto.KeywordArgs))
            {
                throw new ArgumentException("Keyword Rule must have at least one keyword defined");
            }

            return Mapper.Map<KeywordRule>(dto);
        }

        private static PropertyRule BuildPropertyRule(ExtractionRuleDto dto)
        {
            // Throws only when a Property is supplied with a non-positive Id and no custom name is
            // given. A null Property passes this check.
            if (dto.Property != null && dto.Property.Id <= 0 && String.IsNullOrEmpty(dto.CustomPropertyName))
            {
                throw new ArgumentException("Property details must be provided for Property Rule");
            }

            Guard.ArgumentNotGreaterThanZero((int)dto.DataType, "dataType");

            return Mapper.Map<PropertyRule>(dto);
        }

        /// <summary>
        /// Value-class rows (singlevalue, multivalue) skip the id, data type, args and last-changed
        /// guards. Every other class needs a positive id and data type, non-empty args, and a
        /// non-empty UTC LastChanged.
        /// </summary>
        public static ExtractionRule BuildExtractionRule(DbExtractionRule dbRule)
        {
            Guard.ArgumentNullOrEmpty(dbRule.Name, "name");
            Guard.ArgumentNullOrEmpty(dbRule.ClassName, "classname");

            if (dbRule.ClassName != SingleValueClass && dbRule.ClassName != MultiValueClass)
            {
                Guard.ArgumentNotGreaterThanZero(dbRule.Id, "id");
                Guard.ArgumentNotGreaterThanZero((int)dbRule.DataType, "dataType");
                Guard.ArgumentNullOrEmpty(dbRule.Args, "args");
                Guard.ArgumentEmpty(dbRule.LastChanged, "lastChanged");
                Guard.ArgumentNotUtcDate(dbRule.LastChanged, "lastChanged");
            }

            ExtractionRule rule;

            switch (dbRule.ClassName)
            {
                case RegExClass:
                case FilePathRegExClass:
                    rule = Mapper.Map<RegexRule>(dbRule);
                    break;
                case KeywordClass:
                    rule = Mapper.Map<KeywordRule>(dbRule);
                    break;
                case PropertyClass:
                case ConnectorPropertyClass:
                    rule = Mapper.Map<PropertyRule>(dbRule);
                    break;
                case SingleValueClass:
                    rule = Mapper.Map<SingleValueRule>(dbRule);
                    break;
                case MultiValueClass:
                    rule = Mapper.Map<MultiValueRule>(dbRule);
                    break;
                default:
                    throw new ArgumentException("Did not recognize rule type", "classname");
            }

            // A validator is attached only when both the assembly name and the class name are
            // stored. Unlike the DTO path, DataType is left as mapped.
            if (!string.IsNullOrEmpty(dbRule.NationalIdentifierAssemblyName) && !string.IsNullOrEmpty(dbRule.NationalIdentifierClassName))
            {
                var service = Core.ServiceLocator.Current.GetService<INationalIdentifierValidatorFactory>();
                rule.NationalIdentifierValidator = service.Get(dbRule.NationalIdentifierAssemblyName, dbRule.NationalIdentifierClassName);
            }

            return rule;
        }
		
        #endregion

        #region Field Definition

        public static FieldDefinition BuildFieldDefinition(FieldDefinitionDto dto)
        {
            Guard.ArgumentNullOrEmpty(dto.Name, "name");

            // Allows only ASCII letters, digits and whitespace: "Invoice Total 2" passes, while
            // "Invoice-Total" throws. The pattern would admit an empty string, but the guard above
            // has already rejected one.
            if (!new Regex(@"^[A-Za-z0-9\s]*$").IsMatch(dto.Name))
            {
                throw new ArgumentException("Field name can contain only alphanumeric and space characters.");
            }
          
            Guard.ArgumentNullOrEmpty(dto.Type, "fieldType");

            switch (dto.Type)
            {
                case FirstValueClassificationType:
                case AllValuesClassificationType:
                    Guard.ArgumentNullOrEmpty(dto.TaxonomyName, "taxonomyName");
                    return Mapper.Map<ClassificationFieldDefinition>(dto);
                case BestMatchingRuleType:
                case AnyMatchingRulesType:
                    Guard.ArgumentNullOrEmpty(dto.Rules, "rules");
                    return Mapper.Map<RuleFieldDefinition>(dto);
                case ProximityMatchingRulesType:
                case OldMultipleMatchingRulesType:
                    return BuildMultiValueField(dto);
                case MarkupType:
                    if(dto.IsRestricted)
                    {
                        Guard.ArgumentNullOrEmpty(dto.Choices, "choices");
                    }
                    return Mapper.Map<MarkupFieldDefinition>(dto);
                default:
                    throw new ArgumentException("Did not recognize field type", "fieldType");
            }
        }

        /// <summary>
        /// Checks run in this order: non-empty rules, a positive proximity window, at least two
        /// rules, then the value rule's membership.
        /// </summary>
        private static FieldDefinition BuildMultiValueField(FieldDefinitionDto dto)
        {
            Guard.ArgumentNullOrEmpty(dto.Rules, "rules");

            // Only the sum is checked, so one side may be negative. Before -1 with after 5 sums to
            // 4 and passes; -2 with 1 sums to -1 and throws.
            if (dto.BeforeProximity + dto.AfterProximity <= 0)
            {
                throw new ArgumentException("Either before or after proximity must be greater than zero.");
            }

            if (dto.Rules.Count() < 2)
            {
                throw new ArgumentException("Multi value field must have at least two rules.");
            }

            // A null value rule, or one with a non-positive Id, skips this check. Otherwise its Id
            // must match the Id of some entry in Rules.
            if(dto.ValueRule != null && dto.ValueRule.Id > 0 && !dto.Rules.Any(r=>r.Id == dto.ValueRule.Id))
            {
                throw new ArgumentException("The selected value rule must exist in the list of selected rules");
            }
            return Mapper.Map<MultiValueRuleFieldDefinition>(dto);
        }
	
        /// <summary>
        /// ToList runs the mapping once, up front, so repeated enumeration of the result does not
        /// map each dto again.
        /// </summary>
        internal static IEnumerable<ExtractionRule> BuildSkeletonRules(IEnumerable<ExtractionRuleDto> dtos)
        {
            return dtos.Select(Mapper.Map<SkeletonRule>).ToList();
        }

        internal static IEnumerable<ExtractionRule> BuildSkeletonRules(ICollection<string> ids)
        {
            Guard.ArgumentNullOrEmpty(ids, "ids");
            // Convert.ToInt32 throws FormatException for non-numeric text and OverflowException
            // beyond the int range. Because the list is built eagerly, a bad id fails here.
            return ids.Select(id => new SkeletonRule {Id = Convert.ToInt32(id)}).ToList();
        }

        /// <summary>
        /// Stored fields need a positive id and a non-empty name, config string and field type. The
        /// "Multiple matching rules" type is not among these cases, so it reaches the default and
        /// throws.
        /// </summary>
        public static FieldDefinition BuildFieldDefinition(DbFieldDefinition dbField)
        {
            Guard.ArgumentNotGreaterThanZero(dbField.Id, "fieldId");
            Guard.ArgumentNullOrEmpty(dbField.Name, "name");
            Guard.ArgumentNullOrEmpty(dbField.ConfigString, "configString");
            Guard.ArgumentNullOrEmpty(dbField.FieldType, "fieldType");

            FieldDefinition field;

            switch (dbField.FieldType)
            {
                case FirstValueClassificationType:
                case AllValuesClassificationType:
                    field = Mapper.Map<ClassificationFieldDefinition>(dbField);
                    break;
                case BestMatchingRuleType:
                case AnyMatchingRulesType:
                    field = Mapper.Map<RuleFieldDefinition>(dbField);
                    break;
                case ProximityMatchingRulesType:
                    field = Mapper.Map<MultiValueRuleFieldDefinition>(dbField);
                    break;
                case MarkupType:
                    field = Mapper.Map<MarkupFieldDefinition>(dbField);
                    break;
                default:
                    throw new ArgumentException("Did not recognize field type", "fieldType");
            }
            return field;
        }

        /// <summary>
        /// Only the id is validated. When omitted, name and field type are null and reporting is
        /// false.
        /// </summary>
        public static FieldDefinition BuildFieldDefinition(int id, string name=null, string fieldType=null, bool forReporting=false)
        {
            Guard.ArgumentNotGreaterThanZero(id, "id");

            return new SkeletonFieldDefinition
                       {
                           Id = id,
                           Name = name,
                           FieldType = fieldType,
                           IsForOlapReporting = forReporting
                       };
        }
        #endregion

		#region Metadata Value
        /// <summary>
        /// Requires a positive field id and a non-empty value. The match counts default to zero and
        /// are passed on unchecked.
        /// </summary>
        public static MetadataValue BuildMetadataValue(int fieldId, string fieldName, string value, int totalMatchCount = 0, int distinctMatchCount = 0)
        {
            Guard.ArgumentNotGreaterThanZero(fieldId, "fieldId");
            Guard.ArgumentNullOrEmpty(value, "value");

            return new MetadataValue(fieldId, fieldName, value, totalMatchCount, distinctMatchCount);
        }

        /// <summary>
        /// Only a null field is rejected here. The value goes to the MetadataValue constructor
        /// without the checks that the id-based overload applies.
        /// </summary>
        public static MetadataValue BuildMetadataValue(FieldDefinition field, string value, int totalMatchCount = 0, int distinctMatchCount = 0)
        {
            Guard.ArgumentNull(field, "field");

            return new MetadataValue(field, value, totalMatchCount, distinctMatchCount);
        }

        #endregion
    }
}
