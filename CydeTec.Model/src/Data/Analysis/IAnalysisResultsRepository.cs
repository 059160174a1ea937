using System.Collections.Generic;
using CydeTec.Model.Analysis;

namespace CydeTec.Model.Data.Analysis
{
    /// <summary>
    /// Location arguments are one csv string holding either ids or paths. pageSize bounds how many
    /// terms or values come back.
    /// </summary>
    public interface IAnalysisResultsRepository
    {
        /// <summary>
        /// Produces the index status report for a given container
        /// </summary>
        /// <param name="containerId"></param>
        /// <returns></returns>
        AnalysisStatusReport GetStatusReport(int containerId);
        
        /// <summary>
        /// Retrieves possible theme analysis terms for a csv string of locations (ids or paths)
        /// </summary>
        /// <param name="csvLocations">csv of numbers or csv of paths</param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        IEnumerable<ThemeAnalysisTerm> GetThemeTermsForLocations(string csvLocations, int pageSize);

        /// <summary>
        /// Retrieves possible metadata analysis terms for a csv string of locations (ids or paths)
        /// </summary>
        /// <param name="csvLocations">csv of numbers or csv of paths</param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        IEnumerable<MetadataAnalysisTerm> GetMetadataTermsForLocations(string csvLocations, int pageSize);

        /// <summary>
        /// Retrieves possible folder analysis terms for a csv string of locations (ids or paths)
        /// </summary>
        /// <param name="csvLocations">csv of numbers or csv of paths</param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        IEnumerable<FolderAnalysisTerm> GetFolderTermsForLocations(string csvLocations, int pageSize);

        /// <summary>
        /// Retrieves possible values the given metadata field can have
        /// </summary>
        /// <param name="csvLocations"></param>
        /// <param name="fieldId"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        IEnumerable<MetadataAnalysisValue> GetMetadataValuesForLocationsField(string csvLocations, int fieldId, int pageSize);

        /// <summary>
        /// Messy method full of hard coded names and order. Improving this requires reading and using query command metadata.
        /// Assumes all metadata object will have a size. returns null if the given resource id does not find a file clusterd index.
        /// </summary>
		/// <param name="resourceId">resource id for the file being retrieved</param>
		/// <param name="separator">separator used to seperate and build unique strings out of the same metadata attribute's class uri</param>
        /// <returns></returns>
        AnalysedFile GetFileMetadata(int resourceId, string separator);

        /// <summary>
        /// Gets the metadata for a partial set of files based on the given command provider.
        /// </summary>
        /// <param name="commandProvider">Provides the command metadata to pull the list of resources for the file query</param>
        /// <param name="mapFilePathsOnly"></param>
        /// <param name="fieldFilter">Flag indicating whether to limit the export to only certain fields</param>
        /// <returns></returns>
        IEnumerable<AnalysedFile> GetMetadataForFiles(ICommandProvider commandProvider, bool mapFilePathsOnly, IEnumerable<int> fieldFilter = null);

        /// <summary>
        /// Gets metadata for the given list of resource ids
        /// </summary>
        /// <param name="ridList"></param>
        /// <param name="mapFilePathsOnly"></param>
        /// <returns></returns>
        IEnumerable<AnalysedFile> GetMetadataForFiles(IEnumerable<int> ridList, bool mapFilePathsOnly);

        /// <summary>
        /// Gets metadata for all documents in a particular container
        /// </summary>
        /// <param name="containerId"></param>
        /// <param name="mapFilePathsOnly"></param>
        /// <returns></returns>
        IEnumerable<AnalysedFile> GetMetadataForFiles(int containerId, bool mapFilePathsOnly);

        /// <summary>
        /// Gets basic container statistics for the given resource ids
        /// </summary>
        /// <param name="ridList"></param>
        /// <returns></returns>
        IEnumerable<ContainerStatistics> GetStatisticsForContainers(IEnumerable<int> ridList);

        /// <summary>
        /// Updates the basic container statistics for a particular container
        /// </summary>
        /// <param name="containerId"></param>
        /// <param name="batchSize">The batch size to use when aggregating the relevant fields</param>
        /// <param name="clearDates">Whether or not the dates should be cleared first so that they are recalculated</param>
        void UpdateContainerStatistics(int containerId, int batchSize, bool clearDates);

        /// <summary>
        /// Updates the container scores for the given resource ids
        /// </summary>
        /// <param name="ridList"></param>
        void UpdateContainerScores(IEnumerable<int> ridList);

        /// <summary>
        /// Associates the given container with its active index
        /// </summary>
        /// <param name="containerId"></param>
        void AssociateContainerWithIndex(int containerId);

        /// <summary>
        /// Calculates such things as richness and value for a particular container and all its ancestors
        /// </summary>
        /// <param name="containerId"></param>
        void CalculateAncestorsStatistics(int containerId);
    }
}
