/*
 * Holds the root object that XmlSerializer reads and writes for a metadata definition file: a
 * name, a description, and lists of serializable extraction rules, taxonomies and field
 * definitions. On export, callers add model rules and fields, and SerializeableMetadataMapper
 * converts them. Adding fields also pulls in every rule a rule-based field references that is not
 * already in the list, taken from the supplied global rule set. Taxonomies arrive as one
 * XmlDocument, are parsed into Taxonomy objects, and go back out as one XmlDocument per taxonomy
 * name. On import, the two Validate methods report missing rule references and bad rule settings
 * before GetExtractionRules and GetFieldDefinitions map the lists back to model objects.
 */
using CydeTec.Core;
using CydeTec.Core.StringUtils;
using CydeTec.Core.Xml;
using CydeTec.Model.Data.Taxonomy;
using CydeTec.Model.MetaData;
using CydeTec.Model.MetaData.Dto;
using AutoMapper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace CydeTec.IO.Metadata
{
	/// <summary>
	/// Used as wrapper class for xml deserialization
	/// </summary>
	[XmlRoot("MetaDataFile", Namespace = "http://www.vendor.example", IsNullable = false)]
	public class MetaDataDefinitionFileWrapper
	{
		/// <summary>
		/// Used both by the Classifications array attributes and by the element lookup in
		/// AddTaxonomies, so written and parsed taxonomies share one namespace.
		/// </summary>
		private const string TaxonomyNamespace = "http://www.cydetec.com/Schemas/Taxonomy.xsd";

		/// <summary>
		/// Starts every list empty so the Add methods can append without null checks.
		/// </summary>
		public MetaDataDefinitionFileWrapper()
		{
			Rules = new List<SerializeableExtractionRule>();
			Classifications = new List<CydeTec.Model.Data.Taxonomy.Taxonomy>();
			Fields = new List<SerializeableFieldDefinition>();
		}

		public string Name { get; set; }
		public string Description { get; set; }

		[XmlArray("Rules")]
		public List<SerializeableExtractionRule> Rules { get; set; }

		/// <summary>
		/// Each entry is written as a taxonomy element under the taxonomy namespace, and a null
		/// list is written as a nil element rather than left out.
		/// </summary>
		[XmlArray("Classifications", IsNullable = true, Namespace = TaxonomyNamespace)]
		[XmlArrayItem("taxonomy", Type = typeof(Taxonomy))]
		public List<CydeTec.Model.Data.Taxonomy.Taxonomy> Classifications { get; set; }

		[XmlArray("Fields", IsNullable = true)]
		public List<SerializeableFieldDefinition> Fields { get; set; }
		public void AddExtractionRules(List<ExtractionRule> ruleSet)
		{
			// Appends without removing duplicates; the mapper's result is lazy, but AddRange
			// enumerates it at once.
			this.Rules.AddRange(SerializeableMetadataMapper.Map(ruleSet));
		}

		public void AddFieldDefinitions(List<FieldDefinition> fieldSet, List<ExtractionRule> ruleSet)
		{
			this.Fields.AddRange(SerializeableMetadataMapper.Map(fieldSet));
			// Runs after the fields are added, so every rule a rule field depends on is exported
			// even if it was never passed to AddExtractionRules.
			this.AddRulesRequiredForFields(fieldSet, ruleSet);
		}

		public void AddTaxonomies(XmlDocument taxonomies)
		{
			// A null document adds nothing.
			if (taxonomies == null)
				return;

			// Parses the whole outer XML and keeps one Taxonomy for each taxonomy element in the
			// taxonomy namespace.
			var addedTaxonomies = taxonomies.OuterXml.ToObjectList<Taxonomy>("taxonomy", TaxonomyNamespace);

			this.Classifications.AddRange(addedTaxonomies);
		}

		public IDictionary<string, XmlDocument> GetTaxonomies()
		{
			// Keys by taxonomy name, so two taxonomies with the same name make ToDictionary throw
			// ArgumentException; each value is serialized again with namespaces included.
			return this.Classifications.ToDictionary(taxonomy => taxonomy.Name, taxonomy => taxonomy.ToXmlDocument(includeNamespaces: true));
		}

		public IEnumerable<string> ValidateImportedFieldIntegrity()
		{
			var validationErrors = new List<string>();

			// Only fields of a rule-matching type carry rule references, and these must resolve
			// against this file's own rule list.
			var ruleFields = this.Fields.Where(IsRuleMatchingFieldType);
			foreach (var field in ruleFields)
			{
				foreach (var associatedRule in field.Rules)
				{
					var thisRule = associatedRule;
					// Matching is by Id only. For each field, the first missing rule is reported
					// and the field's remaining rules are skipped, so one field yields at most one
					// error.
					if (!this.Rules.Where(r => r.Id == thisRule.Id).Any())
					{
						validationErrors.Add(string.Format("The file could not be processed by the server: 'Could not find required rule (ID = {0}) for field named '{1}''", thisRule.Id, field.Name));
						break;
					}
				}
			}
			return validationErrors;
		}

		public IEnumerable<string> ValidateImportedRuleIntegrity()
		{
			var validationErrors = new List<string>();
			foreach (SerializeableExtractionRule rule in this.Rules)
			{
				// The first rule with an over-long name ends the whole scan, so later rules are
				// not checked at all.
				if (rule.Name.Length > 50)
				{
					validationErrors.Add(string.Format("The file could not be processed by the server: 'Rule \"{0}\" has a name longer than 50 characters'", rule.Name));
					break;
				}

				// The percentage is only checked when some part is masked; it must then lie
				// between 1 and 100 inclusive, so 0 or 150 makes the method throw with the rule
				// name instead of returning the list.
				if (rule.MaskingPart != MaskingPart.None)
				{
					if (rule.MaskingPercentage < 1
						|| rule.MaskingPercentage > 100)
					{
						validationErrors.Add(string.Format("Percentage value supplied for masked rule is outside of range."));
						throw new Exception(string.Format("{0} has an invalid percentage of {1}", rule.Name, rule.MaskingPercentage));
					}
				}
			}
			return validationErrors;
		}

		private static bool IsRuleMatchingFieldType(SerializeableFieldDefinition field)
		{
			// Exact, case-sensitive comparison against the current rule-based type names and the
			// older ones.
			return field.FieldType.Equals("Best matching rule")
				|| field.FieldType.Equals("Any matching rules")
				|| field.FieldType.Equals("First value")
				|| field.FieldType.Equals("All matching rules")
				|| field.FieldType.Equals("First matching rule");
		}

		private void AddRulesRequiredForFields(IEnumerable<FieldDefinition> fieldSet, List<ExtractionRule> ruleSet)
		{
			// Only RuleFieldDefinition instances, subclasses included, reference rules; all other
			// field kinds are skipped.
			var fieldsWithRules = fieldSet.Where(f => f is RuleFieldDefinition).Cast<RuleFieldDefinition>();
			foreach (var field in fieldsWithRules)
			{
				foreach (var rule in field.Rules)
				{
					SerializeableExtractionRule existingRule;
					try
					{
						// SingleOrDefault throws InvalidOperationException when the list already
						// holds two rules with this Id; the exception is rethrown wrapped, with
						// the Id in the message.
						existingRule = this.Rules.SingleOrDefault(r => r.Id == rule.Id);
					}
					catch (InvalidOperationException inEx)
					{
						throw new ANException(string.Format("Found multiple extraction rules with the same ID! (ID = {0})", rule.Id), inEx);
					}

					//rule not already in the rule set
					if (existingRule == null)
					{
						// The first rule with this Id in the caller's global set is taken; a
						// reference that matches nothing there aborts with an exception naming the
						// field.
						var globalRule = ruleSet.FirstOrDefault(r => r.Id == rule.Id);
						if (globalRule == null)
							throw new ANException(string.Format("Could not find required rule (ID = {0}) for field ({1})", rule.Id, field.Name));

						var serializableRule = SerializeableMetadataMapper.Map(globalRule);
						// Once added, the rule is found by later fields that reference the same
						// Id, so it is not added twice.
						this.Rules.Add(serializableRule);
					}
				}
			}
		}

		public List<ExtractionRule> GetExtractionRules()
		{
			// Returns a new list, so changes to it leave Rules untouched; property references are
			// resolved during this mapping.
			return new List<ExtractionRule>(SerializeableMetadataMapper.Map(this.Rules));
		}

		public List<FieldDefinition> GetFieldDefinitions()
		{
			return new List<FieldDefinition>(SerializeableMetadataMapper.Map(this.Fields));
		}

		public override bool Equals(object obj)
		{
			if (obj is MetaDataDefinitionFileWrapper)
			{
				var wrapper = obj as MetaDataDefinitionFileWrapper;
				// Compares only the Rules sequences, in order, using each rule's own Equals.
				return this.Rules.AsEnumerable().SequenceEqual(wrapper.Rules);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return this.Name.GetHashCode() + this.Description.GetHashCode() + this.Rules.GetHashCode();
		}
	}
}
