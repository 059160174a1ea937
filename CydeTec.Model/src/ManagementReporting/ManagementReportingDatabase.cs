/*
 * Holds an instance name and a database name; HasValues is true when either one is non-empty.
 */
using System.Xml.Serialization;

namespace CydeTec.Model.ManagementReporting
{
    public class ManagementReportingDatabase
    {
        public bool HasValues => !string.IsNullOrEmpty(this.Instance) || !string.IsNullOrEmpty(this.Name);

        public string Instance { get; set; }

        public string Name { get; set; }
    }
}
