namespace CydeTec.Model.Search.Response
{
    /// <summary>
    /// Defines the list of states that a query can return.
    /// </summary>
    public enum SearchStatus
    {
        /// <summary>
        /// No error.
        /// </summary>
        OK = 1,

        /// <summary>
        /// There was an unexpected error.
        /// </summary>
        GENERAL_ERROR = 2,

        /// <summary>
        /// The query string was provided in an incorrect syntax.
        /// </summary>
        INVALID_QUERY_STRING_FORMAT = 4,

        /// <summary>
        /// An invalid page size/location was provided.
        /// </summary>
        INVALID_PAGE_SIZE = 8
    }
}
