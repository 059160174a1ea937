using CydeTec.Model.Reporting.SavedViews;

namespace CydeTec.Model.Data.Reporting
{
    /// <summary>
    /// Interface indicating the operations supported on Saved View Configurations
    /// </summary>
    public interface ISavedViewConfigurationRepository
    {
        /// <summary>
        /// Gets a view configuration for the given byte[] hash
        /// </summary>
        /// <param name="configurationHash"></param>
        /// <returns></returns>
        SavedViewConfiguration GetByHash(byte[] configurationHash);

        /// <summary>
        /// Persists the given configuration object to the metadata database if it doesnt already exist.
        /// </summary>
        /// <param name="configuration"></param>
        int Save(SavedViewConfiguration configuration);

        /// <summary>
        /// Snaphsots the configuration of the saved report with the given id into a snapshot configuration file
        /// </summary>
        /// <param name="id"></param>
        void SnapshotConfiguration(int id);

        /// <summary>
        /// Deletes any configuration not needed by saved views
        /// </summary>
        /// <param name="id"></param>
        void Delete(int id);
    }
}
