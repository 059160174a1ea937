/*
 * Builds the database commands that read the settings for a context and write a single setting.
 */
using System.Data;
using CydeTec.Model.Configuration;

namespace CydeTec.Model.Data.Configuration
{
    public interface ISystemSettingData
    {
        IDbCommand GetReadCommand(SystemSettingContext context);

        IDbCommand GetWriteCommand(SystemSetting setting);
    }
}
