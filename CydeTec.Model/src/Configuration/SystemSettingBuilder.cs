/*
 * Static factories that check arguments before building settings, contexts and rules. The full
 * BuildSetting overload needs a positive id, a non-empty key and name, non-null value, default
 * value and rule; the overload without a context id passes -1. The two key/value overloads build
 * lighter settings with no id or rule, one of them with no context either. GetValue on those
 * returns default(T). Every setting's value is assigned through SetValue after the object
 * initializer.
 */
using System.Diagnostics.CodeAnalysis;
using CydeTec.Core;

namespace CydeTec.Model.Configuration
{
		public class SystemSettingBuilder
		{
			public static SystemSettingContext BuildContext(SystemSettingType type, int parentId, int contextId)
			{
				// Only type and parentId are guarded; contextId is not checked, so -1 is accepted.
				Guard.ArgumentNotGreaterThanZero((int)type, "type");
				Guard.ArgumentNotGreaterThanZero(parentId, "parentId");

				return new SystemSettingContext
				{
					SettingType = type,
					ParentId = parentId,
					ContextId = contextId
				};
			}


			public static SystemSetting BuildSetting(int id, SystemSettingType type, int parentId, string key, string value, string defaultValue, string name, string description, SystemSettingRule rule)
			{
				return BuildSetting(id, type, parentId, -1, key, value, defaultValue, name, description, rule);
			}

			public static SystemSetting BuildSetting(int id, SystemSettingType type, int parentId, int contextId, string key, string value, string defaultValue, string name, string description, SystemSettingRule rule)
			{
				Guard.ArgumentNotGreaterThanZero(id, "id");
				Guard.ArgumentNullOrEmpty(key, "key");
				Guard.ArgumentNull(value, "value");
				Guard.ArgumentNull(defaultValue, "defaultValue");
				Guard.ArgumentNullOrEmpty(name, "name");
				Guard.ArgumentNull(rule, "rule");
				var setting = new SystemSetting
				{
					Id = id,
					Context = BuildContext(type, parentId, contextId),
					Key = key,
					DefaultValue = defaultValue,
					Name = name,
					Description = description,
					Rule = rule
				};
				// For a string, SetValue stores the value unchanged.
				setting.SetValue(value);
				return setting;
			}

			public static SystemSetting BuildSetting(string key, string value)
			{
				Guard.ArgumentNullOrEmpty(key, "key");
				Guard.ArgumentNull(value, "value");

				// With no rule and no context, GetValue returns default(T), and the hash falls
				// back to the key's hash alone.
				var setting = new SystemSetting
				{
					Key = key
				};
				setting.SetValue(value);
				return setting;
			}

			public static SystemSetting BuildSetting(SystemSettingType type, int parentId, int contextId, string key, string value)
			{
				Guard.ArgumentNullOrEmpty(key, "key");
				Guard.ArgumentNull(value, "value");

				var setting = new SystemSetting
				{
					Key = key,
					Context = BuildContext(type, parentId, contextId)
				};
				setting.SetValue(value);
				return setting;
			}

			public static SystemSettingRule BuildRule(int id, string name, DataType dataType, string rule)
			{
				Guard.ArgumentNotGreaterThanZero(id, "id");
				Guard.ArgumentNullOrEmpty(name, "name");
				// The data type's numeric value must pass the greater-than-zero guard; the rule
				// text may be empty but not null.
				Guard.ArgumentNotGreaterThanZero((int)dataType, "dataType");
				Guard.ArgumentNull(rule, "rule");

				return new SystemSettingRule
				{
					Id = id,
					Name = name,
					DataType = dataType,
					Rule = rule
				};
			}
	}
}
