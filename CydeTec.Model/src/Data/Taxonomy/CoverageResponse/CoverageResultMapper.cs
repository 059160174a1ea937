using CydeTec.ConnectorsFramework;
using CydeTec.Core.StringUtils;
using CydeTec.Model.Services.ConnectorFramework;
using NLog;
using System.Collections.Generic;
using System.Linq;

namespace CydeTec.Model.Data.Taxonomy.CoverageResponse
{
    /// <summary>
    /// Turns taxonomy coverage output into the set of classified document ids, and flat non-matched
    /// rows into unclassified documents with their facet values.
    /// </summary>
    public class CoverageResultMapper
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The caller receives a fresh set on every call; ids from every category at any depth end
        /// up in it once each.
        /// </summary>
        public static void GatherClassifiedDocuments(Taxonomy coverageResults, out HashSet<int> classifiedDocIds)
        {
            classifiedDocIds = new HashSet<int>();
            CollateClassifiedDocuments(coverageResults.Children, classifiedDocIds);
        }

        /// <summary>
        /// Walks the tree depth-first, parent category before its children; the shared set makes a
        /// document counted once even if several categories hold it.
        /// </summary>
        private static void CollateClassifiedDocuments(TaxonomyChild nodeCoverageResult,
            HashSet<int> classifiedDocIds)
        {
            foreach (TaxonomyCategory category in nodeCoverageResult.Categories)
            {
                Log.Debug("Gathering classification data for category : {0}", category.Name);

                // Categories with no ids are skipped, but their children are still visited below.
                if (category.DocumentIds != null && category.DocumentIds.Any())
                {
                    // Lazily filtered, so the debug line lists only ids not yet seen, e.g. set
                    // {1,2} and category {2,3} logs "3".
                    IEnumerable<int> newDocIds = category.DocumentIds.Where(n => !classifiedDocIds.Contains(n));

                    // The guard avoids building the joined string when debug logging is off.
                    if (Log.IsDebugEnabled)
                        Log.Debug("Adding new ids to complete list : {0}", string.Join(",", newDocIds));

                    classifiedDocIds.UnionWith(newDocIds);
                }

                if (category.Children != null)
                {
                    CollateClassifiedDocuments(category.Children, classifiedDocIds);
                }
            }
        }

        /// <summary>
        /// Input rows can repeat a document once per facet value; each document is kept once, and
        /// every row with both facet and value adds one mapping.
        /// </summary>
        public static UnclassifiedDocuments MapUnclassifiedDocuments(
            IEnumerable<PlainNonMatchedDocumentsResult> nonMatchedDocuments, IConnectorService connectorService)
        {
            // Keyed by document id, so each document's connector path lookup and file name decode
            // run at most once.
            var displayPathCache = new Dictionary<int, string[]>();
            var documentCollection = new Dictionary<int, UnclassifiedDocument>();
            var facetValueCollection = new Dictionary<string, FacetValue>();
            var facetMappingCollection = new Dictionary<string, List<DocumentFacetMapping>>();

            // Facet value ids start at 1 and rise in order of first appearance; e.g. values
            // "A","B","A" get ids 1, 2, 1.
            int lastFacetValueId = 0;

            foreach (PlainNonMatchedDocumentsResult document in nonMatchedDocuments)
            {
                int documentId = document.DocumentId;
                // The first row for a document fixes its file name and container; later rows only
                // add facet mappings.
                if (!documentCollection.ContainsKey(documentId))
                {
                    documentCollection.Add(documentId, new UnclassifiedDocument(documentId,
                        GetDisplayFileName(connectorService, displayPathCache, document),
                        GetDisplayContainer(connectorService, displayPathCache, document)));
                }

                // Rows without a facet or value still register the document above, so it is listed
                // with no mappings.
                if (string.IsNullOrEmpty(document.Facet) || string.IsNullOrEmpty(document.Value))
                    continue;

                string facetName = document.Facet;
                string facetValue = document.Value;

                if (document.HasTheme)
                {
                    // Values are keyed by text alone, so the same value under two facet names
                    // shares one id.
                    if (!facetValueCollection.ContainsKey(facetValue))
                    {
                        facetValueCollection.Add(facetValue, new FacetValue(++lastFacetValueId, document.Value));
                    }
                }

                int facetValueId = facetValueCollection[facetValue].Id;

                // Mappings are grouped per facet name, creating the group on first use.
                GetMappingForFacet(facetMappingCollection, facetName).Add(
                    new DocumentFacetMapping(documentId, facetValueId));
            }

            var documents = documentCollection.Values.ToArray();
            var facetValues = facetValueCollection.Values.ToArray();

            return new UnclassifiedDocuments(documents, facetValues, facetMappingCollection);
        }

        /// <summary>
        /// Element 0 of the cached pair is the display container.
        /// </summary>
        private static string GetDisplayContainer(IConnectorService connectorService,
            Dictionary<int, string[]> displayPathCache,
            PlainNonMatchedDocumentsResult document)
        {
            AddResultToCache(connectorService, displayPathCache, document);

            return displayPathCache[document.DocumentId][0];
        }

        /// <summary>
        /// Element 1 of the cached pair is the decoded file name.
        /// </summary>
        private static string GetDisplayFileName(IConnectorService connectorService,
            Dictionary<int, string[]> displayPathCache,
            PlainNonMatchedDocumentsResult document)
        {
            AddResultToCache(connectorService, displayPathCache, document);

            return displayPathCache[document.DocumentId][1];
        }

        /// <summary>
        /// Fills both cache slots together, so calling the container and file name getters in
        /// either order costs one connector lookup.
        /// </summary>
        private static void AddResultToCache(IConnectorService connectorService,
            Dictionary<int, string[]> displayPathCache,
            PlainNonMatchedDocumentsResult document)
        {
            if (!displayPathCache.ContainsKey(document.DocumentId))
            {
                // The connector is requested with caching enabled, so repeated connector ids reuse
                // it.
                IPathUtils pathUtil =
                    connectorService.GetConnector(document.ConnectorId, ConnectorCaching.UseCache).PathUtils;

                displayPathCache[document.DocumentId] =
                    new[] { pathUtil.GetDisplay(document.ContainerUrl), UriString.Decode(document.FileName, true) };
            }
        }

        private static List<DocumentFacetMapping> GetMappingForFacet(
            Dictionary<string, List<DocumentFacetMapping>> facetMappingCollection, string facetName)
        {
            if (!facetMappingCollection.ContainsKey(facetName))
            {
                var currentMapping = new List<DocumentFacetMapping>();
                facetMappingCollection[facetName] = currentMapping;
            }

            return facetMappingCollection[facetName];
        }
    }

    /// <summary>
    /// Result of MapUnclassifiedDocuments; mappings refer to documents and facet values by their
    /// ids.
    /// </summary>
    public class UnclassifiedDocuments
    {
        public UnclassifiedDocument[] Documents { get; private set; }
        public FacetValue[] FacetValues { get; private set; }
        public Dictionary<string, List<DocumentFacetMapping>> FacetMappingCollection { get; private set; }

        public UnclassifiedDocuments(UnclassifiedDocument[] documents, FacetValue[] facetValues,
            Dictionary<string, List<DocumentFacetMapping>> facetValueMappings)
        {
            this.Documents = documents;
            this.FacetValues = facetValues;
            this.FacetMappingCollection = facetValueMappings;
        }
    }

    public class UnclassifiedDocument
    {
        public int Id { get; private set; }
        public string FileName { get; set; }
        public string Container { get; set; }

        public UnclassifiedDocument(int id, string fileName, string containerPath)
        {
            Id = id;
            FileName = fileName;
            Container = containerPath;
        }
    }

    public class FacetValue
    {
        public int Id { get; private set; }
        public string Value { get; private set; }

        public FacetValue(int id, string value)
        {
            this.Id = id;
            this.Value = value;
        }
    }

    public class DocumentFacetMapping
    {
        public int DocumentId { get; private set; }
        public int FacetValueId { get; private set; }

        public DocumentFacetMapping(int documentId, int facetValueId)
        {
            this.DocumentId = documentId;
            this.FacetValueId = facetValueId;
        }
    }

    public class CategoryCoverageResult
    {
        public string Name { get; private set; }
        public int DocumentsCount { get; private set; }
        public CategoryCoverageResult[] Categories { get; private set; }

        public CategoryCoverageResult(string name, int documentsCount,
            CategoryCoverageResult[] categoryCoverageResults)
        {
            Name = name;
            DocumentsCount = documentsCount;
            Categories = categoryCoverageResults;
        }
    }

    /// <summary>
    /// Row from the non-matched documents query; facet and value are set only through the
    /// six-argument constructor.
    /// </summary>
    public class PlainNonMatchedDocumentsResult
    {
        public int DocumentId { get; private set; }
        public int ConnectorId { get; private set; }
        public string FileName { get; private set; }
        public string ContainerUrl { get; private set; }
        public string Facet { get; private set; }
        public string Value { get; private set; }
        public bool HasTheme { get; private set; }

        public PlainNonMatchedDocumentsResult(int conid, int documentId, string fileName, string containerUrl,
            string facet, string value)
        {
            ConnectorId = conid;
            DocumentId = documentId;
            FileName = fileName;
            ContainerUrl = containerUrl;
            Facet = facet;
            Value = value;
            // Only the constructor taking a facet and value marks the row as themed; the shorter
            // one leaves it false.
            HasTheme = true;
        }

        public PlainNonMatchedDocumentsResult(int conid, int documentId, string fileName, string containerUrl)
        {
            ConnectorId = conid;
            DocumentId = documentId;
            FileName = fileName;
            ContainerUrl = containerUrl;
        }
    }

    /// <summary>
    /// Either a coverage result with status Ok, or a status with a message and no coverage data.
    /// </summary>
    public class ClassificationCoverageResult
    {
        public string Name { get; private set; }
        public Taxonomy CoverageResults { get; private set; }
        public UnclassifiedDocuments UnclassifiedDocuments { get; private set; }
        public TaxonomyCoverageStatus Status { get; private set; }
        public int UnclassifiedDocumentCount { get; private set; }
        public string Message { get; private set; }

        public ClassificationCoverageResult(string name, Taxonomy coverageResult,
            UnclassifiedDocuments unclassifiedDocuments, int unclassifiedDocumentCount)
        {
            Name = name;
            CoverageResults = coverageResult;
            this.UnclassifiedDocuments = unclassifiedDocuments;
            UnclassifiedDocumentCount = unclassifiedDocumentCount;
            Status = TaxonomyCoverageStatus.Ok;
        }

        public ClassificationCoverageResult(string name, TaxonomyCoverageStatus status, string message)
        {
            Name = name;
            Status = status;
            Message = message;
        }
    }
}
