namespace CydeTec.Model.Actions
{
    /// <summary>
    /// Stategy for discerning master groups of search results. 
    /// </summary>
    public enum MasterSelectionStrategyType
    {
        /// <summary>
        /// Does not exist - set from legacy.
        /// </summary>
        NoValue = -1,

        /// <summary>
        /// The strategy has not been initialized
        /// </summary>
        Uninitialized = 0,

        /// <summary>
        /// Oldest created file is taken as master, when multiple files are duplicates of one another.
        /// </summary>
        FirstCreated,

        /// <summary>
        /// Newest modified file is taken as master, when multiple files are duplicates of one another.
        /// </summary>
        LastModified,

        /// <summary>
        /// Specific AoI against which the search results were matched becomes the master location.
        /// </summary>
        AreaOfInterest
    }
}
