/*
 * SearchQuery plus a list of facet names. It is built only from query text and container ids.
 */
using System.Collections.Generic;
using CydeTec.Model.Search;

namespace CydeTec.Model.Data.Search
{
    public class NewSearchQuery : SearchQuery
    {
        public IEnumerable<string> FacetList { get; set; }

        public NewSearchQuery(string queryText, IEnumerable<int> containerIds)
            : base(queryText, containerIds)

        { }
    }
}
