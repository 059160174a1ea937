using System.Collections.Generic;
using CydeTec.Model.Configuration;

namespace CydeTec.Model.Data.Configuration
{
    /// <summary>
    /// Settings are read per context and saved as a list. SaveSettings reports success as a bool.
    /// Health flags are written as plain strings.
    /// </summary>
    public interface ISystemSettingsRepository : IRepository
    {
        /// <summary>
        /// Retrieves a list of SystemSettings for a particular container
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        IEnumerable<SystemSetting> GetSettings(SystemSettingContext context);


        /// <summary>
        /// Persists a list of SystemSettings for a particular container
        /// </summary>
        /// <returns></returns>
        bool SaveSettings(IEnumerable<SystemSetting> settings);

        /// <summary>
        /// Retrieves a system availability flags from the database
        /// </summary>
        /// <returns></returns>
        ISystemHealthFlag GetHealthFlag(SystemHealthFlagType type);

        /// <summary>
        /// Sets an availability flag on the database
        /// </summary>
        /// <returns></returns>
        void SetHealthFlag(SystemHealthFlagType type, string value);
    }
}
