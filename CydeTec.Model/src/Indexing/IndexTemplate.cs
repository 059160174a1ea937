using System;
using System.Collections.Generic;
using System.Linq;

using CydeTec.Model.Topology;

using CydeTec.Model.Analysis;
using CydeTec.Model.Configuration;

namespace CydeTec.Model.Indexing
{
	/// <summary>
	/// Object containing all the Index Template information
	/// </summary>
	public class IndexTemplate
	{
		/// <summary>
		/// Keyed by SystemSetting.Key so the indexer can find an option by name.
		/// </summary>
		private readonly IDictionary<string, SystemSetting> _options;

		public IndexTemplate()
		{
			_options = new Dictionary<string, SystemSetting>();
			ConditionalAnalysisFilters = new List<ConditionalAnalysisFilter>();
		}

		/// <summary>
		/// Gets or sets the index identifier.
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		public string Name { get; set; }
		public int IndexCount { get; set; }
		public DateTime? DateModified { get; set; }

		/// <summary>
		/// Gets the analysis types.
		/// </summary>
		public IEnumerable<AnalysisType> AnalysisTypes { get; set; }

		/// <summary>
		/// Gets the list of fieldIds.
		/// </summary>
		public IEnumerable<int> MetadataFieldIds { get; set; }

		/// <summary>
		/// Gets the list of ConditionalAnalysisFilters.
		/// </summary>
		public IEnumerable<ConditionalAnalysisFilter> ConditionalAnalysisFilters { get; set; }

		public IEnumerable<SystemSetting> Options
		{
			set
			{
				// Replaces every option; assigning null leaves the template with no options. A
				// duplicate Key in the input throws from Dictionary.Add.
				_options.Clear();
				if (value == null) return;
				foreach (var option in value)
				{
					_options.Add(option.Key, option);
				}
			}
			get
			{
				// Returns a copy, so adding to the returned list does not change the template.
				return _options.Values.ToList();
			}
		}

		public SystemSetting this[string key]
		{
			set
			{
				// Only updates an option that already exists and whose Key matches the index;
				// unknown keys and null values are ignored, never added.
				if (_options.ContainsKey(key) && value != null && key == value.Key)
				{
					_options[key].SetValue(value.Value);
				}
			}
			get
			{
				return _options.ContainsKey(key) ? _options[key] : null;
			}
		}

		public int MaxFileSizeForAnalysis { get; set; }
		public IEnumerable<FileExtension> ExtensionsForAnalysis { get; set; }

		public override bool Equals(object obj)
		{
			// Templates are equal by Id alone, so two unsaved templates with Id 0 compare equal.
			return obj is IndexTemplate && Id == (obj as IndexTemplate).Id;
		}

		public override int GetHashCode()
		{
			return Id.GetHashCode();
		}
	}
}
