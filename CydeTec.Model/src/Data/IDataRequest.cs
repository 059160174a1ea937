/*
 * A paged, sorted request with named search terms that can be read one at a time.
 * CalculateTotalPages takes the total record count used for paging.
 */
using System.Collections.Generic;

namespace CydeTec.Model.Data
{
    public interface IDataRequest
    {
        SortOrder SortOrder { get; }
        int PageNumber { get; }
        int PageSize { get; }
        void CalculateTotalPages(int totalRecords);
        int TotalPages { get; }
        IDictionary<string,string> SearchTerms { get; }
        string GetSearchTerm(string term);
    }
}
