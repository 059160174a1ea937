using CydeTec.Core;

namespace CydeTec.Model.Analysis
{
    /// <summary>
    /// Type of thematic analysis to use
    /// </summary>
    public enum SupportedThematicAnalysisType
    {
        /// <summary>
        /// No Thematic Analysis
        /// </summary>
        NoThematicAnalysis = 1,

        /// <summary>
        /// Analyse as text.
        /// </summary>
        AnalyseAsText = 2,

        /// <summary>
        /// Analyse as HTML.
        /// </summary>
        AnalyseAsHtml = 3,

        /// <summary>
        /// Standard thematic analysis.
        /// </summary>
        StandardThematicAnalysis = 4,

        /// <summary>
        /// Values start at 1, so 0 is not a defined member.
        /// </summary>
        ExpandDocumentForAnalysis = 5
    }

    /// <summary>
    /// Values start at 1, so 0 is not a defined member.
    /// </summary>
    public enum SupportedLinkAnalysisType
    {
        /// <summary>
        /// No link analysis
        /// </summary>
        NoLinkAnalysis = 1,

        /// <summary>
        /// The HTML
        /// </summary>
        HtmlLinkAnalysis = 2,

        OleStorageLinkAnalysis = 3,

        Office2007LinkAnalysis = 4
    }
}
