namespace CydeTec.Model.Data.Search.Response
{
    /// <summary>
    /// Defines index status flags
    /// </summary>
    public enum IndexStatus
    {
        /// <summary>
        /// Item indexed successfully
        /// </summary>
        OK = 1,

        /// <summary>
        /// General error occured during indexing
        /// </summary>
        GENERAL_ERROR = 2,

        /// <summary>
        /// Item content is empty
        /// </summary>
        EMPTY_DOCUMENT = 4
    }
}
