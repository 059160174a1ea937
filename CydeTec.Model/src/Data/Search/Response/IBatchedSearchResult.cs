using System;
using CydeTec.Model.Search.Response;

namespace CydeTec.Model.Data.Search.Response
{
    /// <summary>
    /// Defines an interface for the search results
    /// </summary>
    public interface IBatchedSearchResult : IDisposable
    {
        /// <summary>
        /// This retrieves the ResultDocuments for the next batch
        /// The size of the batch is determined by the native engine
        /// context object
        /// </summary>
        /// <param name="batchSize"></param>
        /// <returns></returns>
        ResultDocument[] GetNextResultBatch(int batchSize);

        /// <summary>
        /// Indicates whether or not more results are available
        /// </summary>
        /// <returns></returns>
        bool HasMoreResults();

        /// <summary>
        /// Status, Message and TotalResultCount describe the whole search, not a single batch.
        /// </summary>
        SearchStatus Status { get; }

        string Message { get; }

        int TotalResultCount { get; }
    }
}
