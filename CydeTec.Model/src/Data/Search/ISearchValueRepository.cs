using System.Collections.Generic;
using CydeTec.Model.Search;

namespace CydeTec.Model.Data.Search
{
    /// <summary>
    /// valueLimit bounds the number of values returned for the given resources.
    /// </summary>
    public interface ISearchValueRepository
    {
        /// <summary>
        /// Retrieves a set of limited SearchValues for a given list of Resource Ids
        /// </summary>
        /// <param name="resourceIds"></param>
        /// <param name="terms"></param>
        /// <param name="valueLimit"></param>
        /// <returns></returns>
        IEnumerable<SearchValue> GetSearchValues(IEnumerable<int> resourceIds, IEnumerable<SearchTerm> terms, int valueLimit);
    }
}
