/*
 * A setting whose value is stored as a string and converted on read according to its rule's data
 * type. Without a rule, GetValue returns default(T). SetValue stores the value's ToString result.
 * Two settings are equal when they share both Context and Key.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace CydeTec.Model.Configuration
{
	public class SystemSetting : ISystemSetting
	{
		public int Id { get; set; }

		public SystemSettingContext Context { get; set; }

		public string Key { get; set; }

		public string Value { get; set; }

		public string DefaultValue { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }

		public SystemSettingRule Rule { get; set; }

		public T GetValue<T>()
		{
			if (Rule != null)
			{
				object value;
				switch (Rule.DataType)
				{
					case DataType.String:
					case DataType.Memo:
					case DataType.NetworkLocation:
						value = Value;
						break;
					case DataType.Integer:
						value = Convert.ToInt32(Value);
						break;
					case DataType.Decimal:
						value = Convert.ToDecimal(Value);
						break;
					case DataType.Boolean:
						value = Convert.ToBoolean(Value);
						break;
					case DataType.DateTime:
						value = Convert.ToDateTime(Value);
						break;
					case DataType.Enum:
						// Spaces are removed and case is ignored, so "last modified" would parse
						// to a member LastModified of T.
						value = Enum.Parse(typeof(T), Value.Replace(" ", ""), true);
						break;
					default:
						throw new ArgumentOutOfRangeException("Rule.DataType");
				}
				// This is an unboxing cast, so T must be exactly the converted type; for example,
				// GetValue<long> on an Integer rule throws InvalidCastException.
				return (T)value;
			}
			return default(T);
		}

		public void SetValue<T>(T value)
		{
			Value = value.ToString();
		}

		public override bool Equals(object obj)
		{
			var setting = obj as ISystemSetting;
			return setting != null && (Equals(Context, setting.Context) && Key == setting.Key);
		}

		public override int GetHashCode()
		{
			// A null context counts as 1, so the hash is just the key's hash; Key must be non-null
			// here.
			return (Context != null ? Context.GetHashCode() : 1) * Key.GetHashCode();
		}
	}
}
