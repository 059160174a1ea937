/*
 * Creates the ISystemSettingData that supplies setting commands for a given SystemSettingType.
 */
using CydeTec.Model.Configuration;

namespace CydeTec.Model.Data.Configuration
{
    public interface ISystemSettingDataFactory
    {
        ISystemSettingData CreateSystemSettingData(SystemSettingType type);
    }
}
