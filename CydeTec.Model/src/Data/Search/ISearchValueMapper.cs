using System.Collections.Generic;
using System.Data;
using CydeTec.Model.Search;

namespace CydeTec.Model.Data.Search
{
    /// <summary>
    /// Interface Maps SearchValues from an IDataReader
    /// </summary>
    public interface ISearchValueMapper
    {
        /// <summary>
        /// Maps all current result sets in the given IDataReader to SearchValues
        /// First result set is assumed to be insensitive search values where all others are assumed to be index sensitive search terms
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="terms"></param>
        /// <returns></returns>
        IEnumerable<SearchValue> MapValues(IDataReader reader, ICollection<SearchTerm> terms);

    }
}
