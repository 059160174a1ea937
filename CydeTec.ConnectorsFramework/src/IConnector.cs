using System;
using System.IO;

namespace CydeTec.ConnectorsFramework
{
    /// <summary>
    /// A storage connector: reads and writes the containers (folders) and files of one kind of store.
    /// </summary>
    public interface IConnector
    {
        /// <summary>
        /// The connector's name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The path helper for this connector's paths.
        /// </summary>
        IPathUtils PathUtils { get; }

        /// <summary>
        /// Creates the container (folder) at the path, with any missing parents.
        /// </summary>
        void CreateContainer(string path);

        /// <summary>
        /// Creates the file at the path from the content, read from its current position.
        /// </summary>
        void CreateFile(string path, Stream content);

        /// <summary>
        /// Sets the dates of the file that <paramref name="which"/> names.
        /// </summary>
        void SetFileDates(string path, SupportedDates which, DateTime created, DateTime modified, DateTime accessed);
    }
}
