using CydeTec.Model.Configuration;
using System.Collections.Generic;

namespace CydeTec.Model.Services.Configuration
{
    /// <summary>
    /// Defines the contract for a service which manages system settings.
    /// </summary>
    public interface ISystemSettingsService
    {
        /// <summary>
        /// Loads the requested system setting.
        /// </summary>
        /// <param name="settingType"></param>
        /// <returns></returns>
        IEnumerable<SystemSetting> GetSettings(SystemSettingType settingType, int parentId, int contextId = -1);

        /// <summary>
        /// Loads the requested system setting with the provided key.
        /// </summary>
        /// <param name="settingType"></param>
        /// <param name="configGroup"></param>
        /// <param name="settingKey"></param>
        /// <returns></returns>
        SystemSetting GetSetting(SystemSettingType settingType, int configGroup, string settingKey);

        /// <summary>
        /// Save the given settings back to the provider.
        /// </summary>
        /// <param name="settings"></param>
        void SaveSettings(IEnumerable<SystemSetting> settings);

        /// <summary>
        /// Gets the health flag for the given name.
        /// </summary>
        /// <param name="type">The flag to get.</param>
        ISystemHealthFlag GetHealthFlag(SystemHealthFlagType type);

        /// <summary>
        /// Sets the health flag for the given name.
        /// </summary>
        /// <param name="type">The flag to set.</param>
        /// <param name="value">The value to set for the flag.</param>
        void SetHealthFlag(SystemHealthFlagType type, string value);
    }
}
