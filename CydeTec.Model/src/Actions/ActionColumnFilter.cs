/*
 * Describes which columns an action's output contains and builds the map from header text to
 * column data type. Create builds an instance from a DTO after checking its collections. The
 * caller must then call SetGetFieldsVisitor before GetColumnNames, which throws otherwise. Headers
 * come in two groups: first the basic metadata properties, then for each calculated field its own
 * name plus the optional Diversity and Intensity score columns.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using CydeTec.Core;
using CydeTec.Core.StringUtils;
using CydeTec.Model.MetaData;
using CydeTec.Model.Actions.Dto;

namespace CydeTec.Model.Actions
{
	public class ActionColumnFilter
	{
		internal ActionColumnFilter()
		{
		}

		public IEnumerable<BasicMetadataProperties> BasicMetadata { get; set; }
		public IEnumerable<int> CalculatedFields { get; set; }
		public bool IncludeTotalMatchScores { get; set; }
		public bool IncludeDistinctMatchScores { get; set; }
		/// <summary>
		/// Resolves the CalculatedFields ids to field definitions; it is supplied from outside
		/// because the filter has no lookup of its own.
		/// </summary>
		private Func<IEnumerable<int>, IEnumerable<FieldDefinition>> _getFields;

		private const string DiversityMatchTemplate = "Diversity ({0})";
		private const string IntensityMatchTemplate = "Intensity ({0})";
		/// <summary>
		/// Date headers get the camel-case-formatted property name followed by " UTC (+0:00)".
		/// </summary>
		public const string DateHeaderStatesUtc = "{0} UTC (+0:00)";

		public void SetGetFieldsVisitor(Func<IEnumerable<int>, IEnumerable<FieldDefinition>> getFields)
		{
			_getFields = getFields;
		}

		public IDictionary<string, RuleDataType> GetColumnNames()
		{
			if (_getFields == null)
			{
				throw new InvalidOperationException("Cannot retrieve column headers until GetFields Visitor has been set.");
			}

			// Dictionary.Add throws on a duplicate key, so two entries producing the same header
			// text make the whole call fail.
			var result = new Dictionary<string, RuleDataType>();
			// Create rejects null BasicMetadata and CalculatedFields, but instances filled through
			// the public setters get no such check.
			foreach (var metaProp in this.BasicMetadata)
			{
				switch (metaProp)
				{
					case BasicMetadataProperties.CreatedDate:
					case BasicMetadataProperties.LastModifiedDate:
					case BasicMetadataProperties.LastAccessedDate:
						result.Add(String.Format(DateHeaderStatesUtc, StringFormatters.FormatCamelCase(metaProp.ToString())), RuleDataType.AnyDate);
						break;
					case BasicMetadataProperties.DuplicateId:
					case BasicMetadataProperties.ContentDuplicateId:
					case BasicMetadataProperties.Size:
						result.Add(StringFormatters.FormatCamelCase(metaProp.ToString()), RuleDataType.Integer);
						break;
					// Any metadata property not listed above is typed as String.
					default:
						result.Add(StringFormatters.FormatCamelCase(metaProp.ToString()), RuleDataType.String);
						break;
				}
			}

			var fields = _getFields.Invoke(this.CalculatedFields);
			foreach (var field in fields)
			{
				// Field values are typed String and only their score columns are Integer. For a
				// field named X with both flags set, this adds X, Diversity (X) and Intensity (X),
				// in that order.
				result.Add(field.Name, RuleDataType.String);
				if (IncludeDistinctMatchScores)
				{
					result.Add(string.Format(DiversityMatchTemplate, field.Name), RuleDataType.Integer);
				}

				if (IncludeTotalMatchScores)
				{
					result.Add(string.Format(IntensityMatchTemplate, field.Name), RuleDataType.Integer);
				}
			}

			return result;
		}

		/// <summary>
		/// Only the DTO's values are copied; the field-resolving function is not part of the DTO
		/// and must be set afterwards.
		/// </summary>
		public static ActionColumnFilter Create(ActionColumnFilterDto dto)
		{
			Guard.NotNull(() => dto, dto);
			Guard.ArgumentNull(dto.BasicMetadata, "basicMetadata");
			Guard.ArgumentNull(dto.CalculatedFields, "calculatedFields");

			return new ActionColumnFilter
			{
				BasicMetadata = dto.BasicMetadata,
				CalculatedFields = dto.CalculatedFields,
				IncludeTotalMatchScores = dto.IncludeTotalMatchScores,
				IncludeDistinctMatchScores = dto.IncludeDistinctMatchScores
			};
		}
	}
}
