/*
 * Runs xUnit tests of FileSystemConnector against real files under a fresh temporary folder. The
 * tests cover creating folders and files, setting dates, refusing to overwrite, and path helpers.
 * xUnit creates a new class instance for each test and disposes it afterwards, so every test gets
 * its own folder and it is deleted recursively at the end.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using CydeTec.ConnectorsFramework.FileSystem;
using Xunit;

namespace CydeTec.ConnectorsFramework.Tests
{
    public class FileSystemConnectorTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps the tests' folders apart.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "fsconnector-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_root))
                Directory.Delete(_root, true);
        }

        [Fact]
        public void CreatesAFolderAndAFileWithItsDates()
        {
            IConnector connector = new FileSystemConnector(true);
            var folder = connector.PathUtils.CombinePath(_root, "Inbox");
            var file = connector.PathUtils.CombinePath(folder, "mail.eml");
            var modified = new DateTime(2021, 6, 7, 8, 9, 10);

            connector.CreateContainer(folder);
            using (var content = new MemoryStream(Encoding.ASCII.GetBytes("skip:body")))
            {
                // Skipping the 5 bytes of "skip:" shows that CreateFile copies from the stream's
                // current position, so only "body" is written.
                content.Position = 5;
                connector.CreateFile(file, content);
            }
            // Only the created and modified flags are passed, so the access date given last is not
            // requested.
            connector.SetFileDates(file, SupportedDates.Created | SupportedDates.Modified, new DateTime(2020, 1, 2), modified, DateTime.Now);
            // Linux keeps no creation date (Mono writes it as the access date), so the modified date is checked.

            Assert.Equal(modified, File.GetLastWriteTime(file));
            Assert.True(Directory.Exists(folder));
            // The file's contents confirm the copy started at position 5.
            Assert.Equal("body", File.ReadAllText(file));
            ((IDisposable)connector).Dispose();
        }

        [Fact]
        public void ExistingFilesAreReplacedOnlyWhenAllowed()
        {
            Directory.CreateDirectory(_root);
            var file = Path.Combine(_root, "a.txt");
            File.WriteAllText(file, "old content");

            // With true, an existing file is replaced.
            new FileSystemConnector(true).CreateFile(file, new MemoryStream(Encoding.ASCII.GetBytes("new")));
            Assert.Equal("new", File.ReadAllText(file));

            // With false, creating over an existing file throws IOException and the earlier
            // contents stay.
            Assert.Throws<IOException>(() => new FileSystemConnector(false).CreateFile(file, new MemoryStream(new byte[1])));
            Assert.Equal("new", File.ReadAllText(file));
        }

        [Fact]
        public void PathUtilsWorkOnThisMachinesPaths()
        {
            Directory.CreateDirectory(Path.Combine(_root, "sub"));
            var pathUtils = new FileSystemConnector(true).PathUtils;
            var file = Path.Combine(_root, "sub", "report.final.pdf");

            Assert.Equal("report.final.pdf", pathUtils.GetFileName(file));
            // A trailing separator still yields the last folder name.
            Assert.Equal("sub", pathUtils.GetFileName(Path.Combine(_root, "sub") + Path.DirectorySeparatorChar));
            // Only the last dot counts, so "report.final.pdf" gives ".pdf".
            Assert.Equal(".pdf", pathUtils.GetExtension(file));
            Assert.Equal((int)ResourceType.File, pathUtils.GetResourceType(file).TypeId);
            Assert.Equal((int)ResourceType.Folder, pathUtils.GetResourceType(Path.Combine(_root, "sub")).TypeId);
            Assert.True(pathUtils.ValidatePath(file));
            Assert.False(pathUtils.ValidatePath("relative/path"));
            // NormalizePath gives a URI, and GetDisplay turns its absolute form back into the same
            // local path.
            Assert.Equal(file, pathUtils.GetDisplay(pathUtils.NormalizePath(file).AbsoluteUri));
            // Parents run from the drive or filesystem root down to the containing folder, without
            // the file itself.
            var parents = pathUtils.GetParents(file).ToList();
            Assert.Equal(Path.GetPathRoot(file), parents.First());
            Assert.Equal(new[] { _root, Path.Combine(_root, "sub") }, parents.Skip(parents.Count - 2));
        }
    }
}
