namespace CydeTec.Model.Analysis
{
    /// <summary>
    /// Enumeration of the available extractor classes.
    /// </summary>
    public enum ExtractorClass
    {
       /// <summary>
        /// The uninitialized
        /// </summary>
        Uninitialized = 0,

        /// <summary>
        /// The property
        /// </summary>
        Property = 1,

        /// <summary>
        /// The regular expression
        /// </summary>
        Regex = 2,

        /// <summary>
        /// The file path regular expression
        /// </summary>
        FilePathRegex = 4,

        /// <summary>
        /// The connector property
        /// </summary>
        ConnectorProperty = 8,

        /// <summary>
        /// The keyword
        /// </summary>
        Keyword = 32
    }
}
