namespace CydeTec.Model.Analysis
{
    /// <summary>
    /// Created only through AnalysisTermBuilder.BuildMetadataTerm.
    /// </summary>
    public class MetadataAnalysisTerm : AnalysisTerm
    {
        internal MetadataAnalysisTerm()
        { }

        /// <summary>
        /// The identifier of the term
        /// </summary>
        public int Id { get; set; }
    }
}
