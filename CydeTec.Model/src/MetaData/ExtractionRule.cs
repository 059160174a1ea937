/*
 * Extraction rules that pull values out of content, each keeping its settings as one argument
 * string built and read with BraceSerializer. Assigning ExtractionArguments runs
 * ParseExtractionArguments, so setting the string refills the typed properties, and reading it
 * builds the string again from them. RegexRule takes one capture from a match collection and
 * tidies its whitespace. PropertyRule points either at a known property by numeric id or at a
 * custom property by name and group id. The single- and multi-value rules carry no arguments, and
 * skeleton rules throw on any argument access.
 */
namespace CydeTec.Model.MetaData
{
    using System;
    using System.Globalization;
    using System.Linq;

    using Core.StringUtils;

    using CydeTec.Model.Services.Regex;

    /// <summary>
    /// Equality and hashing use only Id, so two instances with the same Id are equal even when
    /// their names, classes or arguments differ.
    /// </summary>
    public abstract class ExtractionRule
    {
        protected ExtractionRule()
        {
        }

        public abstract string ExtractionArguments { get; set; }

        public abstract void ParseExtractionArguments(string args);

        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public DateTime LastChanged { get; set; }

        public string Class { get; set; }

        public RuleDataType DataType { get; set; }

        public string DataSubType { get; set; }

        public INationalIdentifierValidator NationalIdentifierValidator { get; set; }

        /// <summary>
        /// True whenever MaskingPart is anything other than its zero value.
        /// </summary>
        public bool IsMasked => MaskingPart != 0;

        public MaskingPart MaskingPart { get; set; }

        public decimal MaskingPercentage { get; set; }

        /// <summary>
        /// The base answer is false; RegexRule and PropertyRule decide from Class instead.
        /// </summary>
        public virtual bool IsContentRule()
        {
            return false;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ExtractionRule))
            {
                return false;
            }

            return Equals(obj as ExtractionRule);
        }

        public bool Equals(ExtractionRule obj)
        {
            return Id == obj.Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }

    public class RegexRule : ExtractionRule
    {
        public virtual string Expression { get; set; }

        public int CaptureIndex { get; set; }

        public virtual bool CaseSensitive { get; set; }

        /// <summary>
        /// The three values are written in a fixed order: expression, capture index, case flag.
        /// ParseExtractionArguments reads them back by the same positions.
        /// </summary>
        public override string ExtractionArguments
        {
            get
            {
                return BraceSerializer.Serialize(Expression,  CaptureIndex,  CaseSensitive);
            }

            set
            {
                ParseExtractionArguments(value);
            }
        }

        public override void ParseExtractionArguments(string args)
        {
            // At least two parts are required. The third is optional: when it is absent
            // CaseSensitive becomes false, so a two-part string still parses.
            var splits = BraceSerializer.Deserialize(args).ToList();
            var expression = splits[0];
            var captureIndex = Convert.ToInt32(splits[1]);
            var caseSensitive = splits.Count > 2 && Convert.ToBoolean(splits[2]);

            Expression = expression;
            CaptureIndex = captureIndex;
            CaseSensitive = caseSensitive;
        }

        /// <summary>
        /// Only the class "filePathRegex" is treated as non-content. Any other class, including
        /// null, counts as a content rule.
        /// </summary>
        public override bool IsContentRule()
        {
            return Class != "filePathRegex";
        }

        /// <summary>
        /// Extraction and normalisation are separate virtual steps, so a subclass can override
        /// either one alone.
        /// </summary>
        public string GetNormalizedValue(RegexMatchCollection matchCollection)
        {
            var extractedValue = GetExtractedValue(matchCollection);
            return NormalizeResult(extractedValue);
        }

        protected virtual string GetExtractedValue(RegexMatchCollection matchCollection)
        {
            return matchCollection.GetExtractedValue(CaptureIndex);
        }

        /// <summary>
        /// Leading and trailing whitespace is removed before CollapseWhiteSpace sees the value.
        /// </summary>
        protected virtual string NormalizeResult(string extractedValue)
        {
            var trimmedValue = extractedValue.Trim();
            return StringFormatters.CollapseWhiteSpace(trimmedValue);
        }
    }

    public class PropertyRule : ExtractionRule
    {
        /// <summary>
        /// Identifies the property for this regex rule
        /// </summary>
        public IExtractionRuleProperty Property { get; set; }

        /// <summary>
        /// The name of the custom property
        /// </summary>
        public string CustomPropertyName { get; set; }

        /// <summary>
        /// The group the property exists on.
        /// </summary>
        public ExtractionRulePropertyGroup CustomPropertyGroup { get; set; }

        /// <summary>
        /// A known Property takes precedence; CustomPropertyName is returned only when Property is
        /// null.
        /// </summary>
        public string GetPropertyIdentifier()
        {
            return Property != null ? Property.GetUniqueIdentifier() : CustomPropertyName;
        }

        public override string ExtractionArguments
        {
            get
            {
                return SerializeArguments();
            }

            set
            {
                ParseExtractionArguments(value);
            }
        }

        /// <summary>
        /// There are two formats: a bare invariant-culture integer for a known property, or the
        /// brace-serialised name and group id for a custom one. The parser tells them apart by
        /// whether the whole string parses as an integer.
        /// </summary>
        private string SerializeArguments()
        {
            if (Property != null)
            {
                return Property.Id.ToString(CultureInfo.InvariantCulture);
            }

            return BraceSerializer.Serialize(CustomPropertyName, CustomPropertyGroup.Id);
        }

        /// <summary>
        /// Null or empty input leaves every property unchanged. A whole-integer string becomes a
        /// BasicExtractionRuleProperty. Anything else is split, with the first part taken as the
        /// name and the last as the group id.
        /// </summary>
        public override void ParseExtractionArguments(string args)
        {
            if (string.IsNullOrEmpty(args))
            {
                return;
            }

            int arg;
            if (int.TryParse(args, out arg))
            {
                Property = new BasicExtractionRuleProperty(arg);
                return;
            }

            var splits = BraceSerializer.Deserialize(args).ToList();
            CustomPropertyName = splits.First();
            CustomPropertyGroup = new ExtractionRulePropertyGroup(Convert.ToInt32(splits.Last()), null);
        }

        /// <summary>
        /// Only the class "connectorProperty" is treated as non-content.
        /// </summary>
        public override bool IsContentRule()
        {
            return Class != "connectorProperty";
        }
    }

    /// <summary>
    /// The constructor fixes Class. There are no arguments: the getter returns an empty string, and
    /// the setter and parser ignore their input.
    /// </summary>
    public class SingleValueRule : ExtractionRule
    {
        internal SingleValueRule()
        {
            Class = "singlevalue";
        }

        public override string ExtractionArguments
        {
            get
            {
                return string.Empty;
            }

            set
            {
            }
        }

        public override void ParseExtractionArguments(string args)
        {
        }
    }

    /// <summary>
    /// Like SingleValueRule, but with Class "multivalue".
    /// </summary>
    public class MultiValueRule : ExtractionRule
    {
        internal MultiValueRule()
        {
            Class = "multivalue";
        }

        public override string ExtractionArguments
        {
            get
            {
                return string.Empty;
            }

            set
            {
            }
        }

        public override void ParseExtractionArguments(string args)
        {
        }
    }

    /// <summary>
    /// Every argument read, write or parse throws NotSupportedException, so code that serialises
    /// rules has to avoid skeleton instances.
    /// </summary>
    public class SkeletonRule : ExtractionRule
    {
        internal SkeletonRule()
        {
            Class = "skeleton";
        }

        public override string ExtractionArguments
        {
            get
            {
                throw new NotSupportedException("Operation not supported on Skeleton Rule");
            }

            set
            {
                throw new NotSupportedException("Operation not supported on Skeleton Rule");
            }
        }

        public override void ParseExtractionArguments(string args)
        {
            throw new NotSupportedException("Operation not supported on Skeleton Rule");
        }
    }
}
