/*
 * Combines one-time system configuration settings with the settings of an index template. The
 * constructor performs the single allowed assignment of system settings. SetIndex replaces the
 * index-wide options and the option lists for each analysis type, and can be called again for
 * another index. The indexer looks up a key in the system settings first, then in the index
 * settings. GetAnalysisSettings returns the name-value pairs for one analysis type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CydeTec.Model.Indexing;

namespace CydeTec.Model.Configuration
{
	public class ContextualSettingsPackage : ISettingsPackage
	{
		public ContextualSettingsPackage(IEnumerable<SystemSetting> systemConfiguration)
		{
			SystemConfiguration = systemConfiguration;
		}

		public IEnumerable<SystemSetting> SystemConfiguration
		{
			get { return _systemConfigurationSettings; }
			set
			{
				// The constructor already uses the single allowed assignment, so any later set
				// throws.
				if (_sysConfigSet) throw new InvalidOperationException("System configuration settings can only be set once.");
                
				// The values are copied into a new list, and a null value becomes an empty list.
				_systemConfigurationSettings = new List<SystemSetting>();
				if(value != null) _systemConfigurationSettings.AddRange(value);

				_sysConfigSet = true;
			}
		}

		public void SetIndex(Index index)
		{
			// Clearing before refilling makes a second call replace the previous index's settings
			// rather than add to them.
			_indexSettings.Clear();
			_indexSettings.AddRange(index.Template.Options);

			_indexAnalysisSettings.Clear();
			foreach (var at in index.Template.AnalysisTypes)
			{
				var setting = new List<SystemSetting>();
				setting.AddRange(at.Options);

				// Dictionary.Add throws if the template lists the same analysis type id twice.
				_indexAnalysisSettings.Add((int) at.Id, setting);
			}
		}

		public IEnumerable<SystemSetting> IndexSettings
		{
			get { return _indexSettings; }
		}

		public IEnumerable<KeyValuePair<string, object>> GetAnalysisSettings(Analysis.AnalysisType at)
		{
			// An analysis type the index does not list yields an empty result.
			var settings = _indexAnalysisSettings.ContainsKey((int) at.Id) ? _indexAnalysisSettings[(int) at.Id] : new List<SystemSetting>();

			var analysisSettings = new Dictionary<string, object>();
			foreach (var setting in settings)
			{
				// Pairs are keyed by Name, not Key, so two settings with the same name make Add
				// throw.
				analysisSettings.Add(setting.Name, setting.Value);
			}

			return analysisSettings;
		}

		public object this[string key]
		{
			get
			{
				// A system setting hides an index setting with the same key, and the first match
				// in each list wins; a key found in neither gives null.
				var setting = _systemConfigurationSettings.FirstOrDefault(p => p.Key == key);
				if (setting == null) setting = _indexSettings.FirstOrDefault(p => p.Key == key);
				return setting == null ? null : setting.Value;
			}
		}

		private bool _sysConfigSet; // System configuration settings can only be set once!
		private Dictionary<int, List<SystemSetting>> _indexAnalysisSettings = new Dictionary<int, List<SystemSetting>>();
		private List<SystemSetting> _indexSettings = new List<SystemSetting>();
		private List<SystemSetting> _systemConfigurationSettings = new List<SystemSetting>();
	}
}
