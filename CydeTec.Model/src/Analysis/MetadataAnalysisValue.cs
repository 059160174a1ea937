/*
 * Name-and-count term; its constructor is internal, and AnalysisTermBuilder.BuildMetadataValue
 * creates it.
 */
namespace CydeTec.Model.Analysis
{
    public class MetadataAnalysisValue : AnalysisTerm
    {
        internal MetadataAnalysisValue()
        { }
    }
}
