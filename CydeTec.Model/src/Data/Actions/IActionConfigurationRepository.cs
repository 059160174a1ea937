using CydeTec.Model.Actions.Configurations;

namespace CydeTec.Model.Data.Actions
{
    /// <summary>
    /// Configurations are looked up by their hash, but Delete takes the integer id.
    /// </summary>
    public interface IActionConfigurationRepository
    {
        /// <summary>
        /// Retrieves the ActionConfiguration with the given hash value
        /// </summary>
        /// <param name="hashIdentifier"></param>
        /// <returns></returns>
        ActionConfiguration GetByHash(HashIdentifier hashIdentifier);

        /// <summary>
        /// Persists a new configuration to the user configuration database
        /// </summary>
        /// <param name="configuration"></param>
        void Add(ActionConfiguration configuration);

        /// <summary>
        /// Removes the configuration with the given id
        /// </summary>
        /// <param name="id"></param>
        void Delete(int id);

        /// <summary>
        /// Returns void, so any names it finds can only reach the caller through the configuration
        /// passed in.
        /// </summary>
        void GetDependencyNames(ActionConfiguration configuration);
    }
}
