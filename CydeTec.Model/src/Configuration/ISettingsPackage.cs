/*
 * Gives settings by string key, and gives the analysis settings for one analysis type as key-value
 * pairs.
 */
using System.Collections.Generic;
using CydeTec.Model.Analysis;

namespace CydeTec.Model.Configuration
{
    public interface ISettingsPackage
    {
        IEnumerable<KeyValuePair<string, object>> GetAnalysisSettings(AnalysisType at);
        object this[string key] { get; }
    }
}
