/*
 * Describes a server by domain, name, comment and version numbers; all values are fixed once
 * constructed.
 */
namespace CydeTec.ConnectorsFramework
{
    public class ServerInfo
    {
        public ServerInfo(string domain, string name, string comment, int versionMajor, int versionMinor)
        {
            Domain = domain;
            Name = name;
            Comment = comment;
            VersionMajor = versionMajor;
            VersionMinor = versionMinor;
        }

        /// <summary>
        /// Stores the path as Name and leaves Domain and Comment null and both version numbers
        /// zero.
        /// </summary>
        public ServerInfo(string path)
        {
            Name = path;
        }

        public string Name { get; private set; }
        public string Domain { get; private set; }
        public string Comment { get; private set; }
        public int VersionMajor { get; private set; }
        public int VersionMinor { get; private set; }
    }
}
