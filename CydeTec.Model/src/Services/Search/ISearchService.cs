/*
 * Declares the search contract: plain and drill-down searches with a security flag and security
 * string, batched searching, query coverage, and populating, clearing and optimizing the index.
 */
using System.Collections.Generic;
using CydeTec.Model.Data.Search;
using CydeTec.Model.Data.Search.Response;
using CydeTec.Model.MetaData.Usages;
using CydeTec.Model.Search;
using CydeTec.Model.Services.MetaData;
using CydeTec.Model.Security;

namespace CydeTec.Model.Services.Search
{
    public interface ISearchService
    {
        SearchResult Search(SearchQuery searchQuery, bool applySecurity, string securityString);

        NewSearchResult SearchWithDrillDown(NewSearchQuery searchQuery, bool applySecurity, string securityString);
        IBatchedSearchResult SearchForBatchedResults(SearchQuery searchQuery);

        QueryFragment CalculateQueryCoverage(NewSearchQuery searchQuery);

        /// <summary>
        /// Takes a start location, a population mode and an explicit file list, and returns a
        /// PopulateIndexResult.
        /// </summary>
        PopulateIndexResult PopulateIndex(int startLocation, FieldPopulationMode lucenePopulationMode, IEnumerable<CydeTec.Model.Analysis.AnalysedFile> fileList);

        /// <summary>
        /// Takes the ids of the stale files to clear.
        /// </summary>
        void ClearIndex(IEnumerable<int> staleFiles);

        void OptimizeIndex();        
    }
}
