/*
 * XML-serializable form of one field definition, with members for every field kind. XmlSerializer
 * calls the ShouldSerialize methods by naming convention, so taxonomy members are written only for
 * classification fields and matching members only for rule-based fields.
 */
using CydeTec.Model.MetaData;
using System;
using System.Collections.Generic;

namespace CydeTec.IO.Metadata
{
	public class SerializeableFieldDefinition
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public string Tags { get; set; }
		public string Description { get; set; }
		public string FieldType { get; set; }
		public bool IsForClassification { get; set; }
		public bool IsForOlapReporting { get; set; }
		public bool? IsForManagementReporting { get; set; }
		public bool IsForMarkup { get; set; }
		public bool IsMandatory { get; set; }
		public string TaxonomyName { get; set; }
		public bool ShouldSerializeTaxonomyName()
		{
			return this.IsClassificationField();
		}

		public string TaxonomyNode { get; set; }
		public bool ShouldSerializeTaxonomyNode()
		{
			return this.IsClassificationField();
		}

		public FieldMatchingMode MatchStrategy { get; set; }
		public bool ShouldSerializeMatchStrategy()
		{
			return this.IsExtractionRuleField();
		}

		public int MaxValues { get; set; }
		public bool ShouldSerializeMaxValues()
		{
			return this.IsExtractionRuleField();
		}
		public bool IsRuleDataTypeEnforced { get; set; }
		/// <summary>
		/// Rules this field references; on import the wrapper checks each Id against the file's
		/// top-level rule list.
		/// </summary>
		[System.Xml.Serialization.XmlArray("Rules")]
		public List<SerializeableExtractionRule> Rules { get; set; }
		public int BeforeProximity { get; set; }
		public int AfterProximity { get; set; }
		/// <summary>
		/// On import, its Id must match one of Rules, because the mapper looks it up there.
		/// </summary>
		public SerializeableExtractionRule ValueRule { get; set; }
		public bool IsRestricted { get; set; }
		[System.Xml.Serialization.XmlArray("Choices")]
		public List<string> Choices { get; set; }

		private bool IsExtractionRuleField()
		{
			// Any type other than the two classification kinds and manual markup counts as
			// rule-based, unknown type names included.
			return !this.FieldType.Equals("First value classification") && !this.FieldType.Equals("All values classification") && !this.FieldType.Equals("Manual markup");
		}

		public bool IsClassificationField()
		{
			return this.FieldType.Equals("First value classification") || this.FieldType.Equals("All values classification");
		}
	}
}
