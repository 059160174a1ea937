/*
 * Collects rule field definitions and answers two queries: which extraction rules apply to a set
 * of extractor classes, and which fields belong to given field types. Add keeps running field and
 * rule counters, and Clear resets them together with the collection. MultiValueRuleFieldDefinition
 * adds proximity limits and separate value and storage rules. MarkupFieldDefinition can restrict
 * values to a fixed list of choices stored joined by "||".
 */
namespace CydeTec.Model.MetaData
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using Analysis;
    using Core;
    using Core.StringUtils;
    using Core.Utilities;
    using ConnectorsFramework;

    public class RuleFieldProvider
    {
        private readonly ICollection<RuleFieldDefinition> _collection;

	    private int _ruleCount;
	    private int _count;

        public RuleFieldProvider()
		{
			_collection = new HashSet<RuleFieldDefinition>();
		}

        /// <summary>
        /// Keys ignore case, and the first rule with a given name wins. Fields of type "Proximity
        /// matching rules" are skipped entirely. A rule is kept only when its Class matches an
        /// extractor string regardless of case; for example, [Regex] keeps only rules of class
        /// "regex". The extractor strings are produced lazily and regenerated for each rule tested,
        /// so an unmapped extractor throws only once a rule is checked.
        /// </summary>
        public Dictionary<string, ExtractionRule> GetMetadatRules(IEnumerable<ExtractorClass> extractors)
        {
            var ruleTypeDictionary = new Dictionary<string, ExtractionRule>(new CaseInsensitiveStringComparer());

			var extractorClassStrings = GetExtractorClassStrings(extractors);

			foreach (var field in _collection.Where(f => !f.FieldType.Equals("Proximity matching rules", StringComparison.InvariantCultureIgnoreCase)))
            {
                foreach (var rule in field.Rules.Where(r => !ruleTypeDictionary.ContainsKey(r.Name) && extractorClassStrings.Contains(r.Class, new CaseInsensitiveStringComparer())))
                {
                    ruleTypeDictionary.Add(rule.Name, rule);
                }
            }

            return ruleTypeDictionary;
        }

		/// <summary>
		/// Field types are matched by their description strings with case-sensitive equality, and
		/// FieldType.Invalid is dropped first.
		/// </summary>
		public IEnumerable<RuleFieldDefinition> GetMetadataFields(IEnumerable<FieldType> fieldTypes)
		{
			var fieldTypeStrings = GetFieldClassStrings(fieldTypes);
			return _collection.Where(field => fieldTypeStrings.Contains(field.FieldType));
		}

		private IEnumerable<string> GetFieldClassStrings(IEnumerable<FieldType> fieldTypes)
		{
			return fieldTypes
				.Where(fieldType => fieldType != FieldType.Invalid)
				.Select(fieldType => fieldType.GetDescription());
		}

        /// <summary>
        /// These strings must match the Class values on rules, including the "connectorProperty"
        /// and "filePathRegex" values that IsContentRule tests.
        /// </summary>
        private IEnumerable<string> GetExtractorClassStrings(IEnumerable<ExtractorClass> extractors)
        {
            foreach (var extractor in extractors)
            {
                switch (extractor)
                {

                    case ExtractorClass.Property:
                        yield return "property";
                        break;
					case ExtractorClass.ConnectorProperty:
						yield return "connectorProperty";
						break;
                    case ExtractorClass.Regex:
                        yield return "regex";
						break;
					case ExtractorClass.FilePathRegex:
						yield return "filePathRegex";
						break;
					case ExtractorClass.Keyword:
						yield return "keyword";
						break;
                    default:
                        throw new ANException("Unknown extractor class id : " + extractor);
                }
            }
        }

        public int RuleCount
		{
			get
			{
				return _ruleCount;
			}
		}

		public int Count
		{
			get
			{
				return _count;
			}
		}

        /// <summary>
        /// The rule count is taken from Rules at the moment of adding, so rules added to a field
        /// afterwards are not counted.
        /// </summary>
        public void Add(RuleFieldDefinition item)
        {
            _collection.Add(item);
	        _count++;
	        _ruleCount += item.Rules.Count();
        }

        public void Clear()
        {
            _collection.Clear();
            _count = 0;
            _ruleCount = 0;
        }
    }

    public class MultiValueRuleFieldDefinition : RuleFieldDefinition
    {
        public int BeforeProximity { get; set; }

        public int AfterProximity { get; set; }

        public ExtractionRule ValueRule { get; set; }

        public ExtractionRule StorageRule { get; set; }
    }

    public class MarkupFieldDefinition : FieldDefinition
    {
        internal MarkupFieldDefinition()
        {
        }

        public bool IsRestricted { get; set; }

        public IEnumerable<string> Choices { get; set; }

        /// <summary>
        /// A restricted field stores its flag plus choices joined by "||"; an unrestricted field
        /// stores only the flag.
        /// </summary>
        public override string GetConfigString()
        {
            if (IsRestricted)
                return BraceSerializer.Serialize(IsRestricted, string.Join("||", Choices));

            return BraceSerializer.Serialize(IsRestricted);
        }

        /// <summary>
        /// Null or empty input leaves the settings unchanged. Empty choices are dropped, so
        /// "a||||b" yields "a" and "b".
        /// </summary>
        public override void ParseConfigString(string configString)
        {
            if (string.IsNullOrEmpty(configString))
                return;

            var splits = BraceSerializer.Deserialize(configString).ToList();
            IsRestricted = bool.Parse(splits[0]);
            if (IsRestricted)
            {
                Choices = splits[1].Split(new[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                Choices = null;
            }
        }

        /// <summary>
        /// Unrestricted fields accept anything. With choices "Red" and "Blue", empty and "Red" pass
        /// but "red" fails, because Contains compares case-sensitively.
        /// </summary>
        internal override bool IsValueValid(string value)
        {
            return !IsRestricted || string.IsNullOrEmpty(value) || Choices.Contains(value);
        }
    }
}
