/*
 * Looks up search terms by operation, data types or term types, and returns a default term by its
 * unique name. It also clears terms and checks whether a field name is reserved.
 */
using System.Collections.Generic;
using CydeTec.Model.Search;

namespace CydeTec.Model.Services.Search
{
    public interface ISearchTermService
    {
        void ClearSearchTerms();

        IEnumerable<SearchTerm> GetSearchTerms(SearchOperation operation);

        /// <summary>
        /// The two params overloads accept any number of values, including none.
        /// </summary>
        IEnumerable<SearchTerm> GetSearchTerms(params SearchTermDataType[] dataTypes);

        IEnumerable<SearchTerm> GetSearchTerms(params SearchTermType[] types);

        SearchTerm GetDefaultSearchTerm(DefaultSearchTermName uniqueName);

        bool IsReserved(string newFieldName);
    }
}
