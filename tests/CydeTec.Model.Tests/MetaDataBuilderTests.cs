/*
 * Checks how MetaDataBuilder turns DTOs and stored database rows into extraction rules and field
 * definitions, and which inputs it refuses. Rules are covered for each class (regex, keyword,
 * property, national identifier) and also rebuilt from their serialised argument strings, which
 * must round-trip. Fields are covered for markup, proximity and mapping sets, then for the
 * messages that bad input produces. The constructor ensures the model mapping before each test.
 * The national identifier test swaps the container behind the static ServiceLocator, which is
 * state that tests share.
 */
using System;
using System.Linq;
using CydeTec.ConnectorsFramework;
using CydeTec.Core;
using CydeTec.Model.Data.DbModel;
using CydeTec.Model.MetaData;
using CydeTec.Model.MetaData.Dto;
using CydeTec.Model.MetaData.ValueConverters;
using Unity;
using Xunit;

namespace CydeTec.Model.Tests
{
    public class MetaDataBuilderTests
    {
        public MetaDataBuilderTests()
        {
            // xUnit makes a new instance for each test, so the mapping is ensured before every
            // one.
            ModelMapping.EnsureInitialised();
        }

        [Fact]
        public void RegexRuleIsBuiltFromItsDto()
        {
            // Spaces around the expression are trimmed before it is stored.
            var rule = MetaDataBuilder.BuildExtractionRule(new ExtractionRuleDto
            {
                Name = "SSN",
                Type = MetaDataBuilder.RegExClass,
                Expression = @"  \d{3}-\d{2}-\d{4} ",
                DataType = RuleDataType.String
            });

            var regex = Assert.IsType<RegexRule>(rule);
            Assert.Equal(@"\d{3}-\d{2}-\d{4}", regex.Expression);
            Assert.Equal("regex", regex.Class);
            Assert.True(regex.IsContentRule());
            // The arguments are the expression, the capture index and the case flag, each in
            // braces. A closing brace inside the expression is doubled, so "{3}" is written "{3}}"
            // while opening braces stay single. Feeding the arguments to a new RegexRule gives
            // back the same expression.
            Assert.Equal(@"{\d{3}}-\d{2}}-\d{4}}}{0}{False}", regex.ExtractionArguments);
            Assert.Equal(regex.Expression, new RegexRule { ExtractionArguments = regex.ExtractionArguments }.Expression);
        }

        /// <summary>
        /// Each row breaks one thing: a null name gives ArgumentNullException. The rest give
        /// ArgumentException: an empty type, an uninitialised data type, an unknown class, a blank
        /// expression, a negative capture index, and a keyword rule with neither keywords nor
        /// arguments.
        /// </summary>
        [Theory]
        [InlineData(null, "regex", "x", 0, RuleDataType.String, typeof(ArgumentNullException))]
        [InlineData("R", "", "x", 0, RuleDataType.String, typeof(ArgumentException))]
        [InlineData("R", "regex", "x", 0, RuleDataType.NotInitialized, typeof(ArgumentException))]
        [InlineData("R", "skeleton", "x", 0, RuleDataType.String, typeof(ArgumentException))]
        [InlineData("R", "regex", "   ", 0, RuleDataType.String, typeof(ArgumentException))]
        [InlineData("R", "filePathRegex", "x", -1, RuleDataType.String, typeof(ArgumentException))]
        [InlineData("R", "keyword", null, 0, RuleDataType.String, typeof(ArgumentException))]
        public void InvalidRuleDtosAreRefused(string name, string type, string expression, int captureIndex, RuleDataType dataType, Type expected)
        {
            var dto = new ExtractionRuleDto { Name = name, Type = type, Expression = expression, CaptureIndex = captureIndex, DataType = dataType };

            Assert.Throws(expected, () => MetaDataBuilder.BuildExtractionRule(dto));
        }

        [Fact]
        public void KeywordRuleTakesItsKeywordsOrTheirArguments()
        {
            // Term spaces collapse as they do in KeywordRule, and the JSON arguments leave out
            // fields at their defaults, so only the synonym's CaseSensitive true is written.
            var fromKeywords = (KeywordRule)MetaDataBuilder.BuildExtractionRule(new ExtractionRuleDto
            {
                Name = "Topics",
                Type = MetaDataBuilder.KeywordClass,
                DataType = RuleDataType.String,
                Keywords = new[] { new KeywordDto { Term = "  big   data ", Synonyms = new[] { new KeywordDto { Term = "BD", CaseSensitive = true } } } }
            });
            // Rebuilding from the first rule's arguments yields equal keywords and an equal
            // expression, so the arguments round-trip.
            var fromArgs = (KeywordRule)MetaDataBuilder.BuildExtractionRule(new ExtractionRuleDto
            {
                Name = "Topics",
                Type = MetaDataBuilder.KeywordClass,
                DataType = RuleDataType.String,
                KeywordArgs = fromKeywords.ExtractionArguments
            });

            Assert.Equal("big data", fromKeywords.Keywords.Single().Term);
            Assert.Equal("[{\"Term\":\"big data\",\"Synonyms\":[{\"Term\":\"BD\",\"CaseSensitive\":true}]}]", fromKeywords.ExtractionArguments);
            Assert.Equal(fromKeywords.Keywords, fromArgs.Keywords);
            Assert.Equal(fromKeywords.Expression, fromArgs.Expression);
        }

        [Fact]
        public void KeywordArgumentsAreUsedWhenTheKeywordListIsEmpty()
        {
            // An empty keyword array counts as absent, so KeywordArgs supplies the terms.
            var rule = (KeywordRule)MetaDataBuilder.BuildExtractionRule(new ExtractionRuleDto
            {
                Name = "Topics",
                Type = MetaDataBuilder.KeywordClass,
                DataType = RuleDataType.String,
                Keywords = new KeywordDto[0],
                KeywordArgs = "[{\"Term\":\"invoice\"}]"
            });

            Assert.Equal("invoice", rule.Keywords.Single().Term);
        }

        [Fact]
        public void PropertyRuleNamesAKnownOrCustomProperty()
        {
            // A known property gives its id as the arguments, "7". A custom property gives its
            // name and group id, "{ProjectCode}{2}", and is not a content rule. A property with
            // neither an id nor a custom name is refused.
            var known = (PropertyRule)MetaDataBuilder.BuildExtractionRule(new ExtractionRuleDto
            {
                Name = "Author", Type = MetaDataBuilder.PropertyClass, DataType = RuleDataType.String, Property = new PropertyDto { Id = 7 }
            });
            var custom = (PropertyRule)MetaDataBuilder.BuildExtractionRule(new ExtractionRuleDto
            {
                Name = "Project", Type = MetaDataBuilder.ConnectorPropertyClass, DataType = RuleDataType.String,
                Property = new PropertyDto(), CustomPropertyName = "ProjectCode", PropertyGroup = new PropertyGroupDto { Id = 2 }
            });

            Assert.Equal("7", known.ExtractionArguments);
            Assert.Equal("{ProjectCode}{2}", custom.ExtractionArguments);
            Assert.False(custom.IsContentRule());
            Assert.Throws<ArgumentException>(() => MetaDataBuilder.BuildExtractionRule(new ExtractionRuleDto
            {
                Name = "None", Type = MetaDataBuilder.PropertyClass, DataType = RuleDataType.String, Property = new PropertyDto()
            }));
        }

        /// <summary>
        /// The validator is looked up by sub-type name through the factory, and an unknown name
        /// gives NotFoundNationalIdentifierValidator; the cast data type in the second row also
        /// comes back as NationalIdentifier.
        /// </summary>
        [Theory]
        [InlineData(RuleDataType.NationalIdentifier, "Even digits", typeof(ValueConverterTests.EvenDigitsValidator))]
        [InlineData((RuleDataType)512, "Even digits", typeof(ValueConverterTests.EvenDigitsValidator))]
        [InlineData(RuleDataType.NationalIdentifier, "Unknown", typeof(NotFoundNationalIdentifierValidator))]
        public void NationalIdentifierRulesGetTheirValidatorBySubType(RuleDataType dataType, string subType, Type expected)
        {
            var container = new UnityContainer();
            // The factory is reachable only through the locator, since the builder call takes just
            // the DTO; each run replaces the container set here.
            container.RegisterInstance<INationalIdentifierValidatorFactory>(
                new NationalIdentifierValidatorFactory(new INationalIdentifierValidator[] { new ValueConverterTests.EvenDigitsValidator() }));
            ServiceLocator.Initialise(container);

            var rule = MetaDataBuilder.BuildExtractionRule(new ExtractionRuleDto
            {
                Name = "Id", Type = MetaDataBuilder.RegExClass, Expression = @"\d+", DataType = dataType, DataSubType = subType
            });

            Assert.IsType(expected, rule.NationalIdentifierValidator);
            Assert.Equal(RuleDataType.NationalIdentifier, rule.DataType);
        }

        [Fact]
        public void StoredRulesAreReadBack()
        {
            // Stored arguments use the same brace format as DTO-built ones: expression, capture 1,
            // case-sensitive True; the file path class comes back as a RegexRule that is not a
            // content rule.
            var stored = new DbExtractionRule
            {
                Id = 3, Name = "Code", ClassName = MetaDataBuilder.FilePathRegExClass, DataType = RuleDataType.Integer,
                Args = "{(\\d+)}{1}{True}", LastChanged = new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc)
            };

            var rule = (RegexRule)MetaDataBuilder.BuildExtractionRule(stored);

            Assert.Equal("(\\d+)", rule.Expression);
            Assert.Equal(1, rule.CaptureIndex);
            Assert.True(rule.CaseSensitive);
            Assert.False(rule.IsContentRule());
            // A stored single-value rule with no data type comes back as String.
            Assert.Equal(RuleDataType.String, MetaDataBuilder.BuildExtractionRule(new DbExtractionRule { Name = "V", ClassName = MetaDataBuilder.SingleValueClass }).DataType);
            var keywords = (KeywordRule)MetaDataBuilder.BuildExtractionRule(new DbExtractionRule
            {
                Id = 4, Name = "Topics", ClassName = MetaDataBuilder.KeywordClass, DataType = RuleDataType.String,
                Args = "[{\"Term\":\" tax  return\",\"CaseSensitive\":true}]", LastChanged = stored.LastChanged
            });
            Assert.Equal("tax return", keywords.Keywords.Single().Term);
            // A case-sensitive stored keyword is wrapped in (?-i) in the built expression, as in
            // the keyword tests.
            Assert.Contains("(?-i)tax", keywords.Expression);
            // The same row is refused once LastChanged is of Local kind instead of Utc.
            stored.LastChanged = new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Local);
            Assert.Throws<ArgumentException>(() => MetaDataBuilder.BuildExtractionRule(stored));
        }

        [Fact]
        public void RestrictedMarkupFieldKeepsItsChoicesSorted()
        {
            // A restricted markup field sorts its choices: given "b" and "a", the config string
            // holds the restriction flag, then "a||b" joined by double bars.
            var field = MetaDataBuilder.BuildFieldDefinition(new FieldDefinitionDto
            {
                Name = "Review State", Type = MetaDataBuilder.MarkupType, IsRestricted = true, Choices = new[] { "b", "a" }
            });

            var markup = Assert.IsType<MarkupFieldDefinition>(field);
            Assert.True(markup.IsForMarkup);
            Assert.Equal("{True}{a||b}", markup.GetConfigString());
        }

        [Fact]
        public void ProximityFieldLinksItsRules()
        {
            // The rule DTOs carry only ids; the value rule is linked by id 9, and the config
            // string starts with the match strategy and ends with the rule ids joined by commas.
            var field = (MultiValueRuleFieldDefinition)MetaDataBuilder.BuildFieldDefinition(new FieldDefinitionDto
            {
                Name = "Account", Type = MetaDataBuilder.ProximityMatchingRulesType, MatchStrategy = "AllValues",
                Rules = new[] { new ExtractionRuleDto { Id = 4 }, new ExtractionRuleDto { Id = 9 } },
                ValueRule = new ExtractionRuleDto { Id = 9 }, BeforeProximity = 0, AfterProximity = 30
            });

            Assert.Equal(new[] { 4, 9 }, field.Rules.Select(r => r.Id));
            Assert.Equal(9, field.ValueRule.Id);
            Assert.Equal(30, field.AfterProximity);
            Assert.Equal("{AllValues}{0}{4,9}", field.GetConfigString());
        }

        [Fact]
        public void SourceFieldMappedToTwoDestinationsIsListedOnce()
        {
            // Builds one mapping from a source name and type to a destination whose field type is
            // NotInitialized.
            Mapping Map(string source, MappingSourceType type, string destination) =>
                MappingBuilder.Build(MappingBuilder.Build(source, type), MappingBuilder.Build(destination, MetadataFieldType.NotInitialized));
            var set = MappingBuilder.Build("Import", new[]
            {
                Map("Owner", MappingSourceType.BasicMetadata, "Owner"),
                Map("OWNER", MappingSourceType.BasicMetadata, "Custodian"),
                Map("Owner", MappingSourceType.CalculatedField, "Author")
            });

            // "Owner" and "OWNER" under BasicMetadata are listed once, with names compared without
            // case and the first spelling kept; the CalculatedField source is not listed under
            // BasicMetadata.
            Assert.Equal(new[] { "Owner" }, set.GetSourceFields(MappingSourceType.BasicMetadata).Select(s => s.Name));
        }

        [Theory]
        [InlineData("Bad-Name", MetaDataBuilder.MarkupType, 1, 1, 2, 0, "Field name can contain only alphanumeric and space characters.")]
        [InlineData("Near", MetaDataBuilder.ProximityMatchingRulesType, 0, 0, 2, 0, "Either before or after proximity must be greater than zero.")]
        [InlineData("Near", MetaDataBuilder.OldMultipleMatchingRulesType, 5, 0, 1, 0, "Multi value field must have at least two rules.")]
        [InlineData("Near", MetaDataBuilder.ProximityMatchingRulesType, 5, 0, 2, 8, "The selected value rule must exist in the list of selected rules")]
        [InlineData("Where", MetaDataBuilder.FirstValueClassificationType, 0, 0, 0, 0, "The parameter taxonomyName was null or empty")]
        [InlineData("Pick", MetaDataBuilder.BestMatchingRuleType, 0, 0, 0, 0, "The parameter rules was null or empty")]
        [InlineData("Odd", "Spreadsheet", 0, 0, 0, 0, "Did not recognize field type")]
        public void InvalidFieldDtosAreRefused(string name, string type, int before, int after, int rules, int valueRule, string message)
        {
            // Rules get ids 1 to the row's count, TaxonomyName is empty in every row, and only the
            // start of each message is compared. In the value-rule row, id 8 is not among ids 1
            // and 2.
            var dto = new FieldDefinitionDto
            {
                Name = name, Type = type, BeforeProximity = before, AfterProximity = after, TaxonomyName = "",
                Rules = Enumerable.Range(1, rules).Select(i => new ExtractionRuleDto { Id = i }).ToList(),
                ValueRule = new ExtractionRuleDto { Id = valueRule }
            };

            var error = Assert.ThrowsAny<ArgumentException>(() => MetaDataBuilder.BuildFieldDefinition(dto));
            Assert.StartsWith(message, error.Message);
        }

        [Fact]
        public void StoredProximityFieldLinksItsValueRule()
        {
            // Rule ids come from the config string "4,9"; the value rule with id 9 is the same
            // instance as the last rule, and the storage rule comes back as a SingleValueRule
            // keeping its id.
            var field = (MultiValueRuleFieldDefinition)MetaDataBuilder.BuildFieldDefinition(new DbFieldDefinition
            {
                Id = 5, Name = "Account", FieldType = MetaDataBuilder.ProximityMatchingRulesType, ConfigString = "{FirstValues}{1}{4,9}",
                BeforeProximity = 10, ValueRule = new DbExtractionRule { Id = 9 }, StorageRule = new DbExtractionRule { Id = 12, Name = "Store" }
            });

            Assert.Same(field.Rules.Last(), field.ValueRule);
            Assert.IsType<SingleValueRule>(field.StorageRule);
            Assert.Equal(12, field.StorageRule.Id);
            Assert.Equal(10, field.BeforeProximity);
            // The old multiple-rules field type is refused with the same config string that the
            // proximity type accepts.
            Assert.Throws<ArgumentException>(() => MetaDataBuilder.BuildFieldDefinition(new DbFieldDefinition
            {
                Id = 5, Name = "Old", FieldType = MetaDataBuilder.OldMultipleMatchingRulesType, ConfigString = "{FirstValues}{1}{4,9}"
            }));
        }
    }
}
