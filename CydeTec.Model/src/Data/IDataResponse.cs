/*
 * Fills a response from a sequence, optionally shaped by a request, and returns the data as a
 * string. It is contravariant in T.
 */
using System.Collections.Generic;

namespace CydeTec.Model.Data
{
    public interface IDataResponse<in T> where T : class
    {
        void Populate(IEnumerable<T> source, IDataRequest request = null);

        string GetData();
    }
}
