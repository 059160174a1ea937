using System.Collections.Generic;
using System.Linq;
using CydeTec.Core.Utilities;
using CydeTec.Model.Search;
using CydeTec.Model.Search.Response;

namespace CydeTec.Model.Data.Search.Response
{
    /// <summary>
    /// Holds drill-downs for several facets keyed by facet name; the legacy result keeps only
    /// themes.
    /// </summary>
    public class NewSearchResult : SearchResult
    {
        public Dictionary<string, IEnumerable<NewDrillDownResult>> DrillDownCollection { get; private set; }

        protected NewSearchResult()
            : base()
        {

        }
        
        /// <summary>
        /// Drill-down collection may be null, in which case conversion yields an empty theme list.
        /// </summary>
        public NewSearchResult(SearchStatus status, string message, ResultDocument[] documents, Dictionary<string, IEnumerable<NewDrillDownResult>> drillDownCollection, int totalResultCount)
        {
            Status = status;
            Message = message;
            Documents = documents;
            DrillDownCollection = drillDownCollection;
            TotalResultCount = totalResultCount;
        }

        public NewSearchResult(SearchStatus status, string message, ResultDocument[] documents, int totalResultCount)
            : this(status, message, documents, null, totalResultCount)
        {
        }

        public NewSearchResult(SearchStatus status, string message)
            : this(status, message, null, 0)
        {
        }

        //interim conversion
        public SearchResult ConvertToLegacyResult(SearchQuery query)
        {
            List<DrillDownResult> themeDrilldowns = new List<DrillDownResult>();
            
            // Themes are found under the description text of the Themes search term, not the enum
            // name.
            string themesKey = DefaultSearchTermName.Themes.GetDescription();

            // Themes are copied only when the query asked for drill-downs and the collection has a
            // themes entry; otherwise the array is empty, not null.
            if (query.GenerateDrillDown && DrillDownCollection != null && DrillDownCollection.ContainsKey(themesKey))
            {
                themeDrilldowns.AddRange(MapDrillDown(DrillDownCollection[themesKey]));
            }

            return new SearchResult(Status, Message, Documents, themeDrilldowns.ToArray(), TotalResultCount);
        }

        private IEnumerable<DrillDownResult> MapDrillDown(IEnumerable<NewDrillDownResult> drillDownTerms)
        {
            return drillDownTerms.Select(d => new DrillDownResult(d.Value, d.DocumentCount));
        }
    }
}
