/*
 * Declares the taxonomy contract. It covers listing taxonomies as classifications, fetching one as
 * XML, adding one from a document string and analyzing coverage by name or structure. It also
 * covers clearing and processing classification fields for a container and finding documents that
 * were not matched.
 */
using System.Collections.Generic;
using System.Xml;
using CydeTec.Model.Data.Taxonomy;
using CydeTec.Model.MetaData;
using CydeTec.Model.Data.Taxonomy.CoverageResponse;

namespace CydeTec.Model.Services.Taxonomy
{
    public interface ITaxonomyService
    {
        IEnumerable<Classification> GetAllTaxonomies();
        XmlDocument GetTaxonomy(string name);
        /// <summary>
        /// name defaults to null.
        /// </summary>
        void AddTaxonomy(string document, string userName, string name = null);
        Data.Taxonomy.Taxonomy AnalyzeClassificationCoverage(string name, int[] containerIds);

        Data.Taxonomy.Taxonomy AnalyzeClassificationCoverage(Data.Taxonomy.Taxonomy taxonomy, int[] containerIds);

        void ClearStaleClassificationResultsForContainer(int containerId, int? specificFieldId);
        /// <summary>
        /// Returns a bool and hands errors back through an out list.
        /// </summary>
        bool ProcessClassificationFields(int containerId, IEnumerable<int> fieldIds, byte fieldStateFlag, out List<string> errorList);

        /// <summary>
        /// Returns results as an array and the overall count through the out totalDocuments.
        /// </summary>
        PlainNonMatchedDocumentsResult[] GetNonMatchedDocuments(
            IEnumerable<int> containerIds, IEnumerable<int> classifiedDocIds, 
            IEnumerable<Model.Search.SearchTerm> facetList, string securityString, 
            int pageSize, out int totalDocuments);
    }
}
