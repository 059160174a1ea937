using CydeTec.Model.Configuration;

namespace CydeTec.Model.Data.Configuration
{
    /// <summary>
    /// Reads the server that the configured connection string points to; it takes no arguments.
    /// </summary>
    public interface IServerInfoRepository
    {
        /// <summary>
        /// Gets server information for the current server determined by the given connection string
        /// </summary>
        /// <returns></returns>
        DbServerInfo GetServerInfo();
    }
}
