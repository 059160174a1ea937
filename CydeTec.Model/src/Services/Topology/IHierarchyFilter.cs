using CydeTec.Model.Topology;

namespace CydeTec.Model.Services.Topology
{
    /// <summary>
    ///     Contract for filtering a hierarchy.
    /// </summary>
    public interface IHierarchyFilter
    {
        /// <summary>
        ///     Returns the default / recommended filter.
        /// </summary>
        /// <value>
        ///     The name of the default filter.
        /// </value>
        string SupportedFilter { get; }

        /// <summary>
        ///     Determines whether [show hidden].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [show hidden]; otherwise, <c>false</c>.
        /// </value>
        bool ShowHidden { get; }

        /// <summary>
        ///     Determines whether [show achives].
        /// </summary>
        /// <returns>
        ///     True when we should return archive locations.
        /// </returns>
        bool ShowArchives { get; }

        /// <summary>
        ///     Gets a value indicating whether [show ignored].
        /// </summary>
        /// <returns>
        ///     True when we should show ignored locations.
        /// </returns>
        bool ShowIgnored { get; }

        /// <summary>
        ///     Gets a value indicating whether [show excluded].
        /// </summary>
        /// <returns>
        ///     True when we should show excluded locations.
        /// </returns>
        bool ShowExcluded { get; }

        /// <summary>
        ///     Determines whether [show all].
        /// </summary>
        /// <returns>
        ///     <c>true</c> if [show all]; otherwise, <c>false</c>.
        /// </returns>
        bool ShowAll { get; set; }

        /// <summary>
        ///     [Depricated] Determines whether the [retrieved completed]. Use <see cref="ShowArchives"/>, <see cref="ShowExcluded"/>
        ///     and <see cref="ShowIgnored"/> instead.
        /// </summary>
        /// <returns>
        ///     <c>true</c> if [retrieved completed]; otherwise, <c>false</c>.
        /// </returns>
        bool RetrieveCompleteHierarchy { get; }

        /// <summary>
        ///     Determines whether [include root].
        /// </summary>
        /// <returns>
        ///     <c>true</c> if [include root]; otherwise, <c>false</c>.
        /// </returns>
        bool IncludeRoot { get; }
    }
}
