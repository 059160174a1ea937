/*
 * Holds a database instance name and a database name.
 */
namespace CydeTec.Model.Configuration
{
	public class DbServerInfo
	{
		public string InstanceName { get; set; }

		public string DatabaseName { get; set; }
	}
}
