using System;
using System.IO;

namespace CydeTec.ConnectorsFramework.FileSystem
{
    /// <summary>
    /// Connector to this machine's file system: creates folders and files and sets file dates.
    /// </summary>
    [ConnectorName(ConnectorName)]
    public class FileSystemConnector : IConnector, IDisposable
    {
        private const string ConnectorName = "FileSystem";

        private readonly bool _overwriteFiles;
        private readonly IPathUtils _pathUtils = new FileSystemPathUtils();

        /// <param name="overwriteFiles">True to replace a file that already exists at a path
        /// given to <see cref="CreateFile"/>; false to fail with an IOException.</param>
        public FileSystemConnector(bool overwriteFiles)
        {
            _overwriteFiles = overwriteFiles;
        }

        public string Name
        {
            get { return ConnectorName; }
        }

        public IPathUtils PathUtils
        {
            get { return _pathUtils; }
        }

        public void CreateContainer(string path)
        {
            Directory.CreateDirectory(path);
        }

        public void CreateFile(string path, Stream content)
        {
            using (var file = new FileStream(path, _overwriteFiles ? FileMode.Create : FileMode.CreateNew, FileAccess.Write))
            {
                content.CopyTo(file);
            }
        }

        public void SetFileDates(string path, SupportedDates which, DateTime created, DateTime modified, DateTime accessed)
        {
            if ((which & SupportedDates.Created) == SupportedDates.Created)
                File.SetCreationTime(path, created);

            if ((which & SupportedDates.Modified) == SupportedDates.Modified)
                File.SetLastWriteTime(path, modified);

            if ((which & SupportedDates.Accessed) == SupportedDates.Accessed)
                File.SetLastAccessTime(path, accessed);
        }

        public void Dispose()
        {
        }
    }
}
