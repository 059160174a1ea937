/*
 * Name-and-count term; AnalysisTermBuilder.BuildThemeTerm creates it through the internal
 * constructor.
 */
namespace CydeTec.Model.Analysis
{
    public class ThemeAnalysisTerm : AnalysisTerm
    {
        internal ThemeAnalysisTerm()
        { }
    }
}
