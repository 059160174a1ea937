/*
 * Pairs a rule name and text with a data type; its internal constructor keeps creation inside the
 * assembly, as SystemSettingBuilder.BuildRule does.
 */
namespace CydeTec.Model.Configuration
{
	public class SystemSettingRule
	{
		internal SystemSettingRule()
		{
		}

		public int Id { get; set; }

		public string Name { get; set; }

		public DataType DataType { get; set; }

		public string Rule { get; set; }
	}
}
