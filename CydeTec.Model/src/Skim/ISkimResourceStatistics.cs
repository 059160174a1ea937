namespace CydeTec.Model.Skim
{
    /// <summary>
    ///     Resource statistics
    /// </summary>
    public interface ISkimResourceStatistics
    {
        /// <summary>
        /// Gets the total resource count
        /// </summary>
        int ResourceCount { get; }

        /// <summary>
        /// Gets or sets the count of processed files
        /// </summary>
        int FileCount { get; set; }

        /// <summary>
        /// Gets or sets the count of processed containers
        /// </summary>
        int ContainerCount { get; set; }

        /// <summary>
        /// Gets or sets the count of processed files that exist directly below the starting directory
        /// </summary>
        int ParentContainerCount { get; set; }
    }
}
