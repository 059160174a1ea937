using CydeTec.Model.Analysis;
using System.Collections.Generic;

namespace CydeTec.Model.Providers.SupportedAnalysis
{
    /// <summary>
    /// Interface for supported analysis, that is supported analysis types
    /// </summary>
    public interface ISupportedAnalysisProvider
    {
        /// <summary>
        /// Loads the analysis types the system supports.
        /// </summary>
        ICollection<SupportedAnalysisTypes> LoadSupportedAnalysisTypes();
    }
}
