/*
 * Declares storage operations for taxonomies held as XML documents. Callers can list them as
 * classifications, read one or several by name or id, add one or a batch under a user name, and
 * delete by id. It can also return a page of documents that no taxonomy matched.
 */
using CydeTec.Model.Data.Taxonomy.CoverageResponse;
using CydeTec.Model.MetaData;
using CydeTec.Model.Search;
using System.Collections.Generic;
using System.Xml;

namespace CydeTec.Model.Data.Taxonomy
{
    public interface ITaxonomyRepository : IRepository
    {
        IEnumerable<Classification> GetAllTaxonomies();
        XmlDocument GetTaxonomy(string name);
        int AddTaxonomy(string name, XmlDocument document, string userName);
        /// <summary>
        /// The total of unclassified documents comes back through the out parameter, separately
        /// from the returned array.
        /// </summary>
        PlainNonMatchedDocumentsResult[] GetNonMatchedDocuments(
                                                        IEnumerable<int> containerIds, 
                                                        IEnumerable<int> classifiedDocIds, 
                                                        IEnumerable<SearchTerm> facetList,
                                                        string securityString,
                                                        int pageSize,
                                                        out int totalUnclassifiedDocsuments);
        /// <summary>
        /// Both filters default to null, so a caller may pass either, both or neither.
        /// </summary>
        XmlDocument GetTaxonomies(IEnumerable<string> names = null, IEnumerable<int> ids = null);

        IDictionary<string, string> AddTaxonomies(IDictionary<string, XmlDocument> taxonomies, string userName);
        void DeleteTaxonomies(IEnumerable<int> ids);
    }
}
