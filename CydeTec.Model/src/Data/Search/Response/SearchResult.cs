/*
 * Result objects returned by indexing and search. Their values are set once through constructors.
 * SearchResult carries the status, the message, the matched documents, the drilldown themes and
 * the total hit count.
 */
using CydeTec.Model.Search.Response;

namespace CydeTec.Model.Data.Search.Response
{
    /// <summary>
    /// Status and message are read-only after construction.
    /// </summary>
    public class PopulateIndexResult
    {
        public PopulateIndexStatus Status { get; private set; }
        public string Message { get; private set; }

        public PopulateIndexResult(PopulateIndexStatus status, string message)
        {
            Status = status;
            Message = message;
        }
    }

    public class IndexResult
    {
        public IndexStatus Status { get; private set; }

        public IndexResult(IndexStatus status)
        {
            Status = status;
        }
    }

    public class SearchResult
    {
        public SearchStatus Status { get; protected set; }
        public string Message { get; protected set; }
        public ResultDocument[] Documents { get; protected set; }
        public DrillDownResult[] DrillDownThemes { get; protected set; }
        public int TotalResultCount { get; protected set; }

        /// <summary>
        /// Lets subclasses build an empty result and fill the protected setters themselves.
        /// </summary>
        protected SearchResult() { }

        public SearchResult(SearchStatus status, string message, ResultDocument[] documents,
            DrillDownResult[] drillDownThemes, int totalResultCount)
        {
            this.Status = status;
            this.Message = message;
            this.Documents = documents;
            this.DrillDownThemes = drillDownThemes;
            this.TotalResultCount = totalResultCount;
        }

        /// <summary>
        /// Leaves DrillDownThemes null.
        /// </summary>
        public SearchResult(SearchStatus status, string message, ResultDocument[] documents, int totalResultCount)
            : this(status, message, documents, null, totalResultCount)
        {
        }

        /// <summary>
        /// Status-only result: Documents and DrillDownThemes are null and TotalResultCount is 0, so
        /// check for null before reading them.
        /// </summary>
        public SearchResult(SearchStatus status, string message)
            : this(status, message, null, 0)
        {
        }
    }
}
