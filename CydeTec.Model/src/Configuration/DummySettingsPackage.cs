/*
 * Settings package backed by a plain dictionary filled through Add. The indexer returns null for
 * unknown keys, and analysis settings are always empty.
 */
using System.Collections.Generic;

namespace CydeTec.Model.Configuration
{
	public class DummySettingsPackage : ISettingsPackage
	{
		public void Add(string setting, object value)
		{
			// Adding the same setting twice throws.
			_settings.Add(setting, value);
		}

		public IEnumerable<KeyValuePair<string, object>> GetAnalysisSettings(Analysis.AnalysisType at)
		{
			return new Dictionary<string, object>();
		}

		public object this[string key]
		{
			get { return _settings.ContainsKey(key) ? _settings[key] : null; }
		}

		private Dictionary<string, object> _settings = new Dictionary<string, object>();
	}
}
