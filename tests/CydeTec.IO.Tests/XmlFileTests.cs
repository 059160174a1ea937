/*
 * Round-trips IO model objects through XML and checks what the readers refuse. Index templates go
 * through the template writer and reader, transformation sets through their serializer, and
 * metadata definition files through the generic XmlWriter and XmlReader. TemplateXml assembles raw
 * template documents by hand. Option borrows the writer's own output for an options fragment, so
 * hand-built documents match what the writer emits. The reader resolves field names through
 * FieldIds, which draws on the shared IoSetup table, so Owner and Invoice are the only names it
 * knows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CydeTec.Core.Xml;
using CydeTec.IO.Actions;
using CydeTec.IO.Indexing;
using CydeTec.IO.Metadata;
using CydeTec.Model.Actions.Transformation;
using CydeTec.Model.Analysis;
using CydeTec.Model.Configuration;
using CydeTec.Model.Data.Taxonomy;
using CydeTec.Model.IO;
using CydeTec.Model.Indexing;
using CydeTec.Model.MetaData;
using CydeTec.Model.MetaData.Dto;
using CydeTec.Model.Topology;
using Xunit;

namespace CydeTec.IO.Tests
{
    public class XmlFileTests
    {
        public XmlFileTests()
        {
            // xUnit creates a new instance for each test, so every test passes through here, but
            // the shared setup does its work only the first time.
            IoSetup.EnsureInitialised();
        }

        /// <summary>
        /// The reader's field id lookup: the ids of the names the system knows.
        /// </summary>
        private static IDictionary<string, int> FieldIds(IEnumerable<string> names)
        {
            // Unknown names are simply absent from the result; for example, [Owner, Missing] gives
            // { Owner: 11 }. A test below expects the reader to throw ImportException when a name
            // is missing.
            return IoSetup.Fields.Where(f => names.Contains(f.Value)).ToDictionary(f => f.Value, f => f.Key);
        }

        [Fact]
        public void IndexTemplatesWrittenToXmlReadBack()
        {
            // The template carries a size limit twice: the property is 30 and the MAX_FILE_SIZE_MB
            // option is 50.
            var template = new IndexTemplate
            {
                Name = "Contracts",
                AnalysisTypes = new[] { new AnalysisType { Id = AnalysisType.Metadata, Options = new[] { SystemSettingBuilder.BuildSetting("DEPTH", "2") } } },
                MetadataFieldIds = new[] { 11, 12 },
                Options = new[] { SystemSettingBuilder.BuildSetting("MAX_FILE_SIZE_MB", "50"), SystemSettingBuilder.BuildSetting("OCR", "true") },
                ConditionalAnalysisFilters = new[] { new ConditionalAnalysisFilter { FieldId = 11, Type = ConditionalAnalysisFilterType.Include, IsAnalysisField = true } },
                MaxFileSizeForAnalysis = 30,
                ExtensionsForAnalysis = new[] { new FileExtension { Extension = ".doc" }, new FileExtension { Extension = ".pdf" } }
            };

            var xml = new XmlIndexTemplateWriter().Write(new[] { template });
            var read = new XmlIndexTemplateReader().Read(xml, FieldIds).Single();

            Assert.Equal("Contracts", read.Name);
            Assert.Equal(new short[] { AnalysisType.Metadata }, read.AnalysisTypes.Select(a => a.Id));
            Assert.Equal("2", read.AnalysisTypes.Single()["DEPTH"].Value);
            // The ids are sorted before comparing, so the test does not depend on the order in
            // which the reader returns them.
            Assert.Equal(new[] { 11, 12 }, read.MetadataFieldIds.OrderBy(i => i));
            // MAX_FILE_SIZE_MB does not come back as an option. The reader takes it as the size
            // limit, so 50 beats the property's 30 and only OCR remains.
            Assert.Equal(new[] { "OCR=true" }, read.Options.Select(o => o.Key + "=" + o.Value));
            Assert.Equal(50, read.MaxFileSizeForAnalysis);
            Assert.Equal(new[] { ".doc", ".pdf" }, read.ExtensionsForAnalysis.Select(e => e.Extension));
            var filter = read.ConditionalAnalysisFilters.Single();
            // Comparing object arrays checks all three filter properties in one assertion.
            Assert.Equal(new object[] { 11, ConditionalAnalysisFilterType.Include, true }, new object[] { filter.FieldId, filter.Type, filter.IsAnalysisField });
        }

        /// <summary>
        /// The options, fieldNames and filters arguments are inserted as raw inner XML, so callers
        /// pass ready-made elements; an empty string leaves that element empty.
        /// </summary>
        private static Stream TemplateXml(string options, int maxFileSize, string fieldNames, string filters = "")
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(
                "<IndexConfigurationsExport xmlns=\"http://www.garvilor.com\"><Configurations><SerializableIndexTemplate>" +
                "<Name>T</Name><AnalysisTypes/><MetadataFieldNames>" + fieldNames + "</MetadataFieldNames>" +
                "<Options>" + options + "</Options><ConditionalAnalysisFilters>" + filters + "</ConditionalAnalysisFilters>" +
                "<MaxFileSizeForAnalysis>" + maxFileSize + "</MaxFileSizeForAnalysis><ExtensionsForAnalysis/>" +
                "</SerializableIndexTemplate></Configurations></IndexConfigurationsExport>"));
        }

        /// <summary>
        /// The Options element content the writer gives for one option.
        /// </summary>
        private static string Option(string key, string value)
        {
            var template = new IndexTemplate { Name = "T", AnalysisTypes = new AnalysisType[0], MetadataFieldIds = new int[0], ExtensionsForAnalysis = new FileExtension[0], Options = new[] { SystemSettingBuilder.BuildSetting(key, value) } };
            var xml = new StreamReader(new XmlIndexTemplateWriter().Write(new[] { template })).ReadToEnd();
            // This cuts out the text between the first <Options> and </Options>. With one template
            // and one option, that is exactly the markup the writer chose for that option.
            var start = xml.IndexOf("<Options>", StringComparison.Ordinal) + "<Options>".Length;
            return xml.Substring(start, xml.IndexOf("</Options>", StringComparison.Ordinal) - start);
        }

        /// <summary>
        /// Worked cases: option 50 with property 30 gives 50; no option with property 30 gives 30;
        /// no option with property 0 gives 20, so a zero property counts as unset and 20 is the
        /// fallback.
        /// </summary>
        [Theory]
        [InlineData("50", 30, 50)]
        [InlineData(null, 30, 30)]
        [InlineData(null, 0, 20)]
        public void SizeLimitComesFromTheOptionThenThePropertyThenTheDefault(string option, int property, int expected)
        {
            var options = option == null ? "" : Option("MAX_FILE_SIZE_MB", option);

            Assert.Equal(expected, new XmlIndexTemplateReader().Read(TemplateXml(options, property, ""), FieldIds).Single().MaxFileSizeForAnalysis);
        }

        [Fact]
        public void TemplateNamingAnUnknownFieldIsRefused()
        {
            // Owner and Invoice resolve but Missing does not, which must abort the read.
            var xml = TemplateXml("", 0, "<string>Owner</string><string>Invoice</string><string>Missing</string>");

            // ToList enumerates the result, so the assertion also catches an exception that is
            // raised only during enumeration.
            Assert.Throws<ImportException>(() => new XmlIndexTemplateReader().Read(xml, FieldIds).ToList());
        }

        [Fact]
        public void TemplateWithTwoConditionalFiltersIsRefused()
        {
            // The same Owner filter is used twice. The refusal is expected as
            // InvalidOperationException, not as the ImportException used for unknown names.
            var filter = "<SerializableConditionalAnalysisFilter><FieldName>Owner</FieldName><Type>Include</Type><IsAnalysisField>true</IsAnalysisField></SerializableConditionalAnalysisFilter>";

            Assert.Throws<InvalidOperationException>(() => new XmlIndexTemplateReader().Read(TemplateXml("", 0, "", filter + filter), FieldIds).ToList());
        }

        [Fact]
        public void TransformationSetsSerialisedToXmlReadBack()
        {
            var set = new TransformationSet { Name = "Cleanup" };
            // TransformationTarget combines flags, so File | Folder appears as "File, Folder" in
            // the expected text.
            set.AddTransformation(new Transformation(1, "_old", "_new", TransformationAction.Replace, TransformationTarget.File | TransformationTarget.Folder));
            // A null NewValue formats as empty text, which gives "Remove File ~>".
            set.AddTransformation(new Transformation(2, "~", null, TransformationAction.Remove, TransformationTarget.File));

            var serializer = new XmlTransformationSerializer();
            var read = serializer.Deserialize(serializer.Serialize(new[] { set })).Single();

            Assert.Equal("Cleanup", read.Name);
            Assert.Equal(
                new[] { "Replace File, Folder _old>_new", "Remove File ~>" },
                read.Transformations.Select(t => string.Format("{0} {1} {2}>{3}", t.TransformationAction, t.TransformationTarget, t.OldValue, t.NewValue)));
        }

        /// <summary>
        /// Each call builds a fresh DTO, so the field's rule and the separately exported rule are
        /// distinct objects linked only by Id 7.
        /// </summary>
        private static ExtractionRuleDto RegexRule(int id, string name)
        {
            return new ExtractionRuleDto { Id = id, Name = name, Type = MetaDataBuilder.RegExClass, DataType = RuleDataType.String, Expression = @"INV-(\d+)", CaptureIndex = 1 };
        }

        [Fact]
        public void MetadataDefinitionFileExportedToXmlImportsBack()
        {
            var keywordRule = MetaDataBuilder.BuildExtractionRule(new ExtractionRuleDto { Id = 8, Name = "Confidential", Type = MetaDataBuilder.KeywordClass, DataType = RuleDataType.String, Keywords = new[] { new KeywordDto { Term = "confidential" } } });
            var field = MetaDataBuilder.BuildFieldDefinition(new FieldDefinitionDto
            {
                Name = "Invoice",
                Type = MetaDataBuilder.BestMatchingRuleType,
                Rules = new[] { RegexRule(7, "Invoice number") },
                MatchStrategy = FieldMatchingMode.FirstValues.ToString(),
                MaxValues = 1
            });
            var regexRule = MetaDataBuilder.BuildExtractionRule(RegexRule(7, "Invoice number"));

            var export = new MetaDataDefinitionFileWrapper { Name = "Finance", Description = "Invoices" };
            export.AddExtractionRules(new List<ExtractionRule> { keywordRule });
            // Only the keyword rule is added as a standalone rule. The regex rule reaches the file
            // through the field, which is given both rules to resolve against.
            export.AddFieldDefinitions(new List<FieldDefinition> { field }, new List<ExtractionRule> { keywordRule, regexRule });
            export.AddTaxonomies(new Taxonomy { Name = "Departments", Children = new TaxonomyChild { Categories = new List<TaxonomyCategory> { new TaxonomyCategory { Name = "Sales" } } } }.ToXmlDocument(includeNamespaces: true));

            var import = XmlReader.Read<MetaDataDefinitionFileWrapper>(XmlWriter.Write(export));

            // Both validations return lists of messages, and an empty list means every reference
            // was found.
            Assert.Empty(import.ValidateImportedFieldIntegrity());
            Assert.Empty(import.ValidateImportedRuleIntegrity());
            var rules = import.GetExtractionRules();
            // The regex rule comes back after the keyword rule even though it was exported only
            // through the field, so the casts below rely on this order.
            Assert.Equal(new[] { "keyword Confidential", "regex Invoice number" }, rules.Select(r => r.Class + " " + r.Name));
            var regex = (RegexRule)rules[1];
            Assert.Equal(new object[] { 7, @"INV-(\d+)", 1, RuleDataType.String }, new object[] { regex.Id, regex.Expression, regex.CaptureIndex, regex.DataType });
            Assert.Equal(new[] { "confidential" }, ((KeywordRule)rules[0]).Keywords.Select(k => k.Term));
            var importedField = (RuleFieldDefinition)import.GetFieldDefinitions().Single();
            Assert.Equal(new object[] { "Invoice", MetaDataBuilder.BestMatchingRuleType, FieldMatchingMode.FirstValues, 1 },
                new object[] { importedField.Name, importedField.FieldType, importedField.MatchStrategy, importedField.MaxValues });
            Assert.Equal(new[] { 7 }, importedField.Rules.Select(r => r.Id));
            var taxonomy = import.GetTaxonomies().Single();
            // The taxonomy is keyed by its name. The category's name attribute sits on the first
            // child of the root element's first child.
            Assert.Equal(new[] { "Departments", "Sales" }, new[] { taxonomy.Key, taxonomy.Value.DocumentElement.FirstChild.FirstChild.Attributes["name"].Value });
        }

        [Fact]
        public void FieldWhoseRuleIsMissingFailsValidation()
        {
            // The field refers to rule 7 while the import holds no rules at all.
            var import = new MetaDataDefinitionFileWrapper();
            import.Fields.Add(new SerializeableFieldDefinition { Name = "X", FieldType = "Best matching rule", Rules = new List<SerializeableExtractionRule> { new SerializeableExtractionRule { Id = 7 } } });

            // One message comes back, naming both the missing rule's id and the field.
            Assert.Equal(new[] { "The file could not be processed by the server: 'Could not find required rule (ID = 7) for field named 'X''" }, import.ValidateImportedFieldIntegrity());
        }
    }
}
