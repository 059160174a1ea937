using CydeTec.Core.Permissions;
using CydeTec.Model.Actions.Configurations;
using System.Security.Permissions;

namespace CydeTec.Model.Services.Actions
{
    /// <summary>
    /// Manages stored action configurations.
    /// </summary>
    public interface IActionConfigurationService
    {
        /// <summary>
        /// Lookup the given action configuration, and add it if it doesn't exist.
        /// </summary>
        /// <param name="configuration">The configuration to lookup / add.</param>
        void LookupOrAdd(ActionConfiguration configuration);

        /// <summary>
        /// Deletes the indicated configuration if it's not in use.
        /// </summary>
        /// <param name="id">The ID of the configuration to delete.</param>
        void Delete(int id);
    }
}
