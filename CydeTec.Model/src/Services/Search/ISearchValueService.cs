/*
 * Fetches search values for given terms by index id or by area-of-interest id. Each lookup comes
 * in a synchronous and a Task-returning form.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CydeTec.Model.Search;

namespace CydeTec.Model.Services.Search
{
    public interface ISearchValueService
    {
        /// <summary>
        /// valueLimit is passed as an int on every overload.
        /// </summary>
        IEnumerable<SearchValue> GetValuesByIndex(int indexId, IEnumerable<SearchTerm> terms, int valueLimit);

        Task<IEnumerable<SearchValue>> GetValuesByIndexAsync(int indexId, IEnumerable<SearchTerm> terms, int valueLimit);

        IEnumerable<SearchValue> GetValuesByAoi(int aoiId, IEnumerable<SearchTerm> terms, int valueLimit);

        Task<IEnumerable<SearchValue>> GetValuesByAoiAsync(int aoiId, IEnumerable<SearchTerm> terms, int valueLimit);
    }
}
