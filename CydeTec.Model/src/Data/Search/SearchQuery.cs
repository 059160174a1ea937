/*
 * Search request types. Every SearchQuery constructor funnels into the three-argument one, which
 * stores the text, classification queries and container ids and sets the defaults: PageSize 1000,
 * MaxDrilldown 30, AllResults false. Shorter constructors pass null for classification queries,
 * and the parameterless one also passes null text.
 */
using System.Collections.Generic;
using CydeTec.Model.Search;

namespace CydeTec.Model.Data.Search
{
    public class ClassificationField
    {
        public ClassificationFieldType Type { get; private set; }

        public string Text { get; private set; }

        /// <summary>
        /// Leaves Type at its default value and Text null.
        /// </summary>
        public ClassificationField()
        {
        }

        public ClassificationField(ClassificationFieldType type, string text)
        {
            Type = type;
            Text = text;
        }
    }

    public class SearchQuery
    {
        public string QueryText { get; private set; }

        /// <summary>
        /// Null unless the three-argument constructor is given a list.
        /// </summary>
        public List<ClassificationFieldQuery> ClassificationQueries { get; private set; }

        public IEnumerable<int> ContainerIds { get; set; }

        /// <summary>
        /// Write-only: replaces ContainerIds with a one-element list, e.g. setting 7 gives [7].
        /// </summary>
        public int ContainerID
        {
            set => this.ContainerIds = new List<int> { value };
        }

        public bool ReturnFileNames { get; set; }

        public bool ReturnLastModifiedDate { get; set; }

        public bool GenerateDrillDown { get; set; }

        public bool FilterDrillDown { get; set; }

        public int PageSize { get; set; }

        public int MaxDrilldown { get; set; }

        public bool AllResults { get; set; }

        /// <summary>
        /// Chains to (null) and then to a container list of [-1], so QueryText is null and
        /// IsSimpleQuery throws until it is replaced.
        /// </summary>
        public SearchQuery()
            : this(null)
        {
        }

        public SearchQuery(string queryText)
            : this(queryText, new List<int> { -1 })
        {
        }

        public SearchQuery(string queryText, IEnumerable<int> containerIds)
            : this(queryText, null, containerIds)
        {
        }

        public SearchQuery(string queryText, int containerId)
            : this(queryText, null, new List<int> { containerId })
        {
        }

        public SearchQuery(string queryText, List<ClassificationFieldQuery> classificationQueries,
            IEnumerable<int> containerIds)
        {
            this.QueryText = queryText;
            this.ClassificationQueries = classificationQueries;
            this.ContainerIds = containerIds;
            this.PageSize = 1000;
            this.MaxDrilldown = 30;
            this.AllResults = false;
        }

        /// <summary>
        /// Treats any colon as field syntax: "budget report" returns true and "author:smith"
        /// returns false. A null QueryText throws NullReferenceException.
        /// </summary>
        public bool IsSimpleQuery()
        {
            return !this.QueryText.Contains(":");
        }
    }
}
