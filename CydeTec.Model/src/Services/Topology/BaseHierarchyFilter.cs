/*
 * Abstract base for hierarchy filters. The constructor sets six visibility and scope flags, all
 * false by default, which derived classes may override or reset through protected setters.
 */
namespace CydeTec.Model.Services.Topology
{
    public abstract class BaseHierarchyFilter : IHierarchyFilter
    {
        protected BaseHierarchyFilter(bool showHidden = false, bool showArchives = false,
            bool showIgnored = false, bool showExcluded = false,
            bool retrieveCompleteHierarchy = false, bool includeRoot = false)
        {
            ShowHidden = showHidden;
            ShowArchives = showArchives;
            ShowIgnored = showIgnored;
            ShowExcluded = showExcluded;
            RetrieveCompleteHierarchy = retrieveCompleteHierarchy;
            IncludeRoot = includeRoot;
        }

        /// <summary>
        /// Never assigned here; derived classes set it through the protected setter.
        /// </summary>
        public string SupportedFilter { get; protected set; }

        public virtual bool ShowHidden { get; protected set; }

        public virtual bool ShowArchives { get; protected set; }

        public virtual bool ShowIgnored { get; protected set; }

        public virtual bool ShowExcluded { get; protected set; }

        public virtual bool RetrieveCompleteHierarchy { get; protected set; }

        /// <summary>
        /// Unlike the other flags, this is not a constructor argument and has a public setter, so
        /// it starts false until set.
        /// </summary>
        public virtual bool ShowAll { get; set; }

        public virtual bool IncludeRoot { get; protected set; }
    }
}
