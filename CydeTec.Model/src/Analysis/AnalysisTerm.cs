namespace CydeTec.Model.Analysis
{
    /// <summary>
    /// Base for term counts returned from a search.
    /// </summary>
    public abstract class AnalysisTerm
    {
        /// <summary>
        /// The name of the term
        /// <example>
        /// Name -> JOHN |
        /// </example>
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The count of the number of times the term appears in the current search
        /// <example>
        /// Count -> 20
        /// Thus for the search, term -> JOHN appears 20 times.
        /// </example>
        /// </summary>
        public int Count { get; set; }
    }
}
