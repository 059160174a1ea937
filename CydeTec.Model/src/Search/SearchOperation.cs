using System;

namespace CydeTec.Model.Search
{
    /// <summary>
    /// Defines the list of operations our engine can perform.
    /// </summary>
    [Flags]
    public enum SearchOperation
    {
        /// <summary>
        /// Flags enum, so an operation set may combine values. For example Search | Has is 3.
        /// </summary>
        None = 0,
        Search = 1 << 0,
        Has = 1 << 1,
        Classification = 1 << 2,
        SupportsDrilldown = 1 << 3
    }
}
