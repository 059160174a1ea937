using CydeTec.Model.Analysis;
using CydeTec.Model.Data;
using CydeTec.Model.Search.Response;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CydeTec.Model.Services.Analysis
{
    /// <summary>
    /// Defines the contract for our analysis result services.
    /// </summary>
    public interface IAnalysisResultsService
    {
        /// <summary>
        /// Returns the status of analysis on a container.
        /// </summary>
        /// <param name="containerId"></param>
        /// <returns></returns>
        AnalysisStatusReport GetStatusReport(int containerId);

        /// <summary>
        /// Retrieves the terms used in the system and the number of files they are associated with for the
        /// provided locations.
        /// </summary>
        /// <param name="csvLocations"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        IEnumerable<ThemeAnalysisTerm> GetThemeTermsForLocations(string csvLocations, int pageSize);

        /// <summary>
        /// Retrieves the fields and their values used in the system and the number of files they are associated with for the
        /// provided locations.
        /// </summary>
        /// <param name="csvLocations"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        IEnumerable<MetadataAnalysisTerm> GetMetadataTermsForLocations(string csvLocations, int pageSize);

        /// <summary>
        /// Retrieves the values of a field.
        /// </summary>
        /// <param name="csvLocations"></param>
        /// <param name="fieldId"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        IEnumerable<MetadataAnalysisValue> GetMetadataValuesForLocationsField(string csvLocations, int fieldId, int pageSize);

        /// <summary>
        /// Retrieves the folder paths and the number of files they are associated with for the
        /// provided locations.
        /// </summary>
        /// <param name="csvLocations"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        IEnumerable<FolderAnalysisTerm> GetFolderTermsForLocations(string csvLocations, int pageSize);

        /// <summary>
        /// Retrieves file metadata for the given resource id.
        /// </summary>
        /// <param name="resourceId"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        AnalysedFile GetFileMetadata(int resourceId, string separator);

        /// <summary>
        /// Retrieves a collection of data associated with a particular file.
        /// </summary>
        /// <param name="commandProvider"></param>
        /// <param name="mapFilePathsOnly"></param>
        /// <param name="fieldFilter">Specific field ids to retrieve and populate.</param>
        /// <returns></returns>
        IEnumerable<AnalysedFile> GetMetadataForFiles(ICommandProvider commandProvider, bool mapFilePathsOnly, IEnumerable<int> fieldFilter = null);

        /// <summary>
        /// Fetches the metadata for the given container
        /// </summary>
        /// <param name="containerId"></param>
        /// <returns></returns>
        IEnumerable<AnalysedFile> GetMetadataForFiles(int containerId, bool mapFilePathsOnly = false);

        /// <summary>
        /// Fetches the metadata for a set of resources
        /// </summary>
        /// <param name="ridList">The list of RIDs to gather data about.</param>
        /// <returns></returns>
        IEnumerable<AnalysedFile> GetMetadataForFiles(IEnumerable<int> ridList, bool mapFilePathsOnly = false);

        /// <summary>
        /// Fetches all the statistics (norms, dates) that are associated with a container.
        /// </summary>
        /// <param name="rid">The container whose info to fetch.</param>
        /// <returns></returns>
        ContainerStatistics GetStatisticsForContainer(int rid);

        /// <summary>
        /// Fetches all the statistics (norms, dates) that are associated with a container.
        /// </summary>
        /// <param name="rid">The container whose info to fetch.</param>
        /// <returns></returns>
        Task<ContainerStatistics> GetStatisticsForContainerAsync(int rid);

        /// <summary>
        /// Fetches all the statistics (norms, dates, etc) associated with the given containers.
        /// </summary>
        /// <param name="ridList">The list of containers whose info to fetch.</param>
        /// <returns></returns>
        ContainerStatistics GetStatisticsForContainers(IEnumerable<int> ridList);

        /// <summary>
        /// Fetches all the statistics (norms, dates, etc) associated with the given containers.
        /// </summary>
        /// <param name="ridList">The list of containers whose info to fetch.</param>
        /// <returns></returns>
        Task<ContainerStatistics> GetStatisticsForContainersAsync(IEnumerable<int> ridList);

        /// <summary>
        /// Updates the stats for a given container id.
        /// </summary>
        /// <param name="containerId"></param>
        void UpdateContainerStatistics(int containerId, bool clearDates);

        /// <summary>
        /// Updates the stats for a given container id.
        /// </summary>
        /// <param name="containerId"></param>
        void UpdateContainerStatistics(int containerId);

        /// <summary>
        /// Calculates the scores for the containers specified.
        /// </summary>
        /// <param name="ridList"></param>
        void UpdateContainerScores(IEnumerable<int> ridList);
    }
}
