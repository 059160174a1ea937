using CydeTec.Core.Utilities;

namespace CydeTec.Model.Search
{
    /// <summary>
    /// Base for searchable fields. UniqueName is the key used in queries, while Name is for
    /// display.
    /// </summary>
    public abstract class SearchTerm
    {
        /// <summary>
        /// The prefix used for searching for the existence of a field vs search for the value of a field
        /// </summary>
        public const string HasFieldPrefix = "has_";

        protected SearchTerm(SearchTermType searchTermType)
        {
            SearchTermType = searchTermType;
        }

        public string Name { get; protected set; }

        public string UniqueName { get; protected set; }

        /// <summary>
        /// Indicates whether the search term supports drilldown.
        /// </summary>
        public bool SupportsDrillDown
        {
            // True only when the drilldown flag is set among the operations.
            get { return (Operations & SearchOperation.SupportsDrilldown) == SearchOperation.SupportsDrilldown; }
        }

        public SearchTermType SearchTermType { get; private set; }

        public SearchTermDataType DataType { get; protected set; }

        public SearchOperation Operations { get; protected set; }

        /// <summary>
        /// Gets the search term name which can be used to determine if a field exists or not.
        /// </summary>
        /// <remarks>Should not be passed within a quoted operation (ex. "")</remarks>
        public string HasValueName
        {
            get
            {
                // For example, a unique name "owner" becomes "has_owner".
                return HasFieldPrefix + UniqueName;
            }
        }
    }
}
