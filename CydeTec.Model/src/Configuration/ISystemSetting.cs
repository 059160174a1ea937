/*
 * A keyed setting within a context, carrying a default, a name, a description and a rule. Its
 * string Value is read-only; typed reads and writes go through the generic GetValue and SetValue.
 */
using CydeTec.Model.Data;

namespace CydeTec.Model.Configuration
{
    public interface ISystemSetting
    {
        int Id { get; set; }
        SystemSettingContext Context { get; set; }
        string Key { get; set; }
        string Value { get; }
        string DefaultValue { get; set; } 
        string Name { get; set; }
        string Description { get; set; }
        SystemSettingRule Rule { get; set; }
        T GetValue<T>();
        void SetValue<T>(T value);
    }
}
