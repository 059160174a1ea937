using System;
using System.Collections.Generic;
using System.Linq;
using CydeTec.Core.StringUtils;
using CydeTec.Model.Search;


namespace CydeTec.Model.MetaData
{
    public abstract class FieldDefinition
    {
        protected FieldDefinition()
        { }

        /// <summary>
        /// Gets or sets the field ID.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the field name.
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// Gets or sets the field description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the type name of the field.
        /// </summary>
        public string FieldType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this field meta data field can be used as a categorization criterion.
        /// </summary>
        public bool IsForClassification { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this field meta data field can be used as OLAP report dimension.
        /// </summary>
        public bool IsForOlapReporting { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this meta data field can be used as a mark up.
        /// </summary>
        public bool IsForMarkup { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this field should be included in the data returned for a Management report
        /// </summary>
        public bool IsForManagementReporting { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this field must be filled in before the classification key item can be saved.
        /// </summary>
        public bool IsMandatory { get; set; }

        /// <summary>
        /// Unique key field in db
        /// </summary>
        public string UniqueName { get; set; }

        /// <summary>
        /// Originally used to denote the type of the field in Search Terms but has been broadened
        /// </summary>
        public SearchTermType FacetType { get; set; }

        /// <summary>
        /// Denotes the underlying storage type of the field, not the actual type of the field
        /// </summary>
        public SearchTermDataType DataType { get; set; }

        /// <summary>
        /// Represents search operators that are permitted for this field.
        /// </summary>
        public SearchOperation Operations { get; set; }

        public string HasValueName { get; set; }

		public int CalculatedFieldId { get; set; } 
        /// <summary>
        /// Fields are equal by Id alone, whatever their subclass or name.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as FieldDefinition;
            if (other != null)
            {
                return Id == other.Id;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public abstract string GetConfigString();

        public abstract void ParseConfigString(string configString);

        internal abstract bool IsValueValid(string value);
    }

	/// <summary>
	/// This FieldDefinition is used to represent field types that we are unable to construct a live FieldDefinition for. This 
	/// will be the case for any field associated with included components.
	/// </summary>
	internal class SkeletonFieldDefinition : FieldDefinition
	{
		internal SkeletonFieldDefinition()
		{
            IsForClassification = true;
            IsForOlapReporting = true;
            IsForMarkup = true;
		}

		public override string GetConfigString()
		{
			throw new NotSupportedException("Skeleton Field does not support config string generation");
		}

		public override void ParseConfigString(string configString)
		{
			throw new NotSupportedException("Skeleton Field does not support config string parsing");
		}

		internal override bool IsValueValid(string value)
		{
			return true;
		}
    }
    

    public class RuleFieldDefinition : FieldDefinition
    {
        public RuleFieldDefinition()
        {
            Rules = new List<ExtractionRule>();
            MatchStrategy = FieldMatchingMode.FirstValues;
        }

        public bool IsRuleDataTypeEnforced { get; set; }

        public FieldMatchingMode MatchStrategy { get; set; }

        public int MaxValues { get; set; }

        public IEnumerable<ExtractionRule> Rules { get; set; }

        /// <summary>
        /// Format is match strategy, max values, then comma-joined rule ids; with no rules the
        /// third element is empty.
        /// </summary>
        public override string GetConfigString()
        {
            return BraceSerializer.Serialize(
                MatchStrategy,
                MaxValues,
                string.Join(",", Rules.Select(r => r.Id)));
        }

        /// <summary>
        /// The third element must be present even when empty; an empty list keeps the current Rules
        /// instead of clearing them. Parsed rules are skeletons that carry only their ids.
        /// </summary>
        public override void ParseConfigString(string configString)
        {
            var splits = BraceSerializer.Deserialize(configString).ToList();
            MatchStrategy = (FieldMatchingMode)Enum.Parse(typeof(FieldMatchingMode), splits[0]);
            MaxValues = int.Parse(splits[1]);
            if (!string.IsNullOrEmpty(splits[2]))
            {
                var ruleIds = splits[2].Split(',');
                Rules = MetaDataBuilder.BuildSkeletonRules(ruleIds);
            }
        }

        internal override bool IsValueValid(string value)
        {
            return true;
        }
    }

    public class ClassificationFieldDefinition : FieldDefinition
    {
        internal ClassificationFieldDefinition()
        {
        }

        public string TaxonomyName { get; set; }

        public string TaxonomyPath { get; set; }

        public override string GetConfigString()
        {
            return BraceSerializer.Serialize(TaxonomyName, TaxonomyPath);
        }

        public override void ParseConfigString(string configString)
        {
            var splits = BraceSerializer.Deserialize(configString).ToList();
            TaxonomyName = splits[0];
            TaxonomyPath = splits[1];
        }

        internal override bool IsValueValid(string value)
        {
            return true;
        }

        /// <summary>
        /// Exact, case-sensitive match on FieldType; a null FieldType throws.
        /// </summary>
        public bool IsSingleValueClassificationField => FieldType.Equals("First value classification");
    }
}
