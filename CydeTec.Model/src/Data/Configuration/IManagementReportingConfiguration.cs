using System.Configuration;
using CydeTec.Model.CredentialManagement;
using CydeTec.Model.ManagementReporting;

namespace CydeTec.Model.Data.Configuration
{
    /// <summary>
    /// Provides access to data instance information.
    /// </summary>
    public interface IManagementReportingConfiguration
    {
        /// <summary>
        /// Indicates whether or not the cache needs to be invalidated with the latest set of information
        /// </summary>
        bool InvalidateCache { get; set; }

        /// <summary>
        /// Reads the management reporting configuration values
        /// </summary>
        /// <returns></returns>
        ManagementReportingDatabase GetManagementReportingDatabase();

        /// <summary>
        /// Builds a connection string for management reporting
        /// </summary>
        /// <param name="instance">Server or Instance</param>
        /// <param name="database">Database Name</param>
        /// <param name="integratedSecurity">Use integrated security or not</param>
        /// <param name="credential">Credential to use</param>
        string BuildConnectionString(string instance, string database, bool integratedSecurity, Credential credential = null);

        /// <summary>
        /// Gets the live connection string with the latest server and catalog names
        /// </summary>
        /// <param name="integratedSecurity">Use integrated security or not</param>
        /// <param name="credential">Credential to use</param>
        /// <returns></returns>
        string GetConnectionString(bool integratedSecurity = true, Credential credential = null);

        /// <summary>
        /// Gets the live connection string settings for data instance
        /// </summary>
        /// <param name="integratedSecurity"></param>
        /// <returns></returns>
        ConnectionStringSettings GetConnectionStringSettings(bool integratedSecurity = true);
    }
}
