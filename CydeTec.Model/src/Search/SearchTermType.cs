using System.ComponentModel;

namespace CydeTec.Model.Search
{
    /// <summary>
    /// This enum defines the types of search terms that we support.
    /// </summary>
    public enum SearchTermType
    {
        /// <summary>
        /// Zero default with no Description, so it has no display text.
        /// </summary>
        NotInitialized,

        [Description("Basic Metadata")]
        BasicMetadata,

        [Description("Calculated Fields")]
        CalculatedField,

        [Description("Calculated Field Score")]
        CalculatedFieldScore
    }
}
