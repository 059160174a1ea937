/*
 * Tests pin down how UncPathUtilities normalises and classifies UNC-style paths and how
 * UriUtilities splits, rebuilds and classifies URIs. Each test feeds literal inputs and compares
 * the result with expected strings, flags or exceptions. The only shared piece is the private
 * Resource stub, which supplies a URL plus the folder and archive flags that ParseUri and
 * GetParentPath read.
 */
using System;
using CydeTec.Core;
using Xunit;

namespace CydeTec.ConnectorsFramework.Tests
{
    public class UncPathUtilitiesTests
    {
        [Theory]
        [InlineData("file://server/share", @"\\server\share\")]
        [InlineData("server", @"\\server\")]
        [InlineData(@"\\server\share\a.txt", @"\\server\share\a.txt")]
        public void FormatPathMakesUncPaths(string path, string expected)
        {
            Assert.Equal(expected, UncPathUtilities.FormatPath(path));
        }

        /// <summary>
        /// Here \\server is only a server path, \\server\share counts as both share and directory,
        /// and a deeper path is only a directory. Forward slashes classify the same as backslashes,
        /// and an embedded NUL character fails all three checks.
        /// </summary>
        [Theory]
        [InlineData(@"\\server", true, false, false)]
        [InlineData(@"\\server\share", false, true, true)]
        [InlineData(@"\\server\share\dir", false, false, true)]
        [InlineData("//server/share", false, true, true)]
        [InlineData("\\\\server\\sha\0re", false, false, false)]
        public void ClassifiesServerShareAndDirectoryPaths(string path, bool server, bool share, bool directory)
        {
            Assert.Equal(server, UncPathUtilities.IsValidServerPath(path));
            Assert.Equal(share, UncPathUtilities.IsValidFileSharePath(path));
            Assert.Equal(directory, UncPathUtilities.IsValidDirectoryPath(path));
        }

        /// <summary>
        /// A '#' separates an archive from an entry inside it, so the entry name after '#' is
        /// returned. For a folder, the trailing slash is dropped to give the folder's own name.
        /// </summary>
        [Theory]
        [InlineData("//s/d/a.zip#in.txt", "in.txt")]
        [InlineData("//s/d/sub/", "sub")]
        [InlineData("//s/d/f.txt", "f.txt")]
        public void GetFileNameLooksInsideZips(string path, string expected)
        {
            Assert.Equal(expected, UncPathUtilities.GetFileName(path));
        }

        [Fact]
        public void FolderPathAndExtensionOfAFile()
        {
            // The folder path comes back in backslash form with a trailing separator, while the
            // extension keeps its leading dot.
            Assert.Equal(@"\\server\share\dir\", UncPathUtilities.GetFolderPath("//server/share/dir/file.txt"));
            Assert.Equal(".txt", UncPathUtilities.GetExtension("//server/share/dir/file.txt"));
        }
    }

    public class UriUtilitiesTests
    {
        /// <summary>
        /// Minimal IResource holding only the values the parser reads in these tests; Type stays
        /// null.
        /// </summary>
        private class Resource : IResource
        {
            public Uri ResourceUrl { get; set; }
            public bool IsFolder { get; set; }
            public bool IsArchive { get; set; }
            public IResourceType Type { get; set; }
        }

        [Fact]
        public void GetUriDetailsSplitsAnAddress()
        {
            var details = UriUtilities.GetUriDetails("http://www.example.com:8080/a/b.txt");

            Assert.Equal("http://", details.UriProtocol);
            Assert.Equal("www", details.UriServer);
            Assert.Equal(".example.com", details.UriDomain);
            Assert.Equal("/a/b.txt/", details.UriPath);
            Assert.Equal("/a/", details.UriParentPath);
            Assert.Equal("b.txt", details.NameEncoded);
            Assert.Equal("b", details.NameNoExt);
            Assert.Equal(".txt", details.Extension);
            Assert.Equal(8080, details.Port);
        }

        [Fact]
        public void ServerAddressesGetThePortInTheirName()
        {
            // For a server-only address the path is just "/" and the parent is empty. The name is
            // built from host and port because there is no path segment to use.
            var details = UriUtilities.GetUriDetails("http://server:8080/");

            Assert.Equal("/", details.UriPath);
            Assert.Equal(string.Empty, details.UriParentPath);
            Assert.Equal("server:8080", details.NameEncoded);
        }

        [Fact]
        public void ParsingAResourceFollowsItsFolderAndArchiveFlags()
        {
            UriDetails details;
            // With IsArchive set, the path ends in '#' instead of '/', matching the archive#entry
            // form. The encoded name keeps %20, while NameNoExt is decoded to "b c".
            UriUtilities.ParseUri(new Resource { ResourceUrl = new Uri("http://h/a/b%20c.zip"), IsArchive = true }, out details);

            Assert.Equal("/a/b%20c.zip#", details.UriPath);
            Assert.Equal("b%20c.zip", details.NameEncoded);
            Assert.Equal("b c", details.NameNoExt);

            string parent, path;
            // For a folder resource the path keeps its trailing slash, and the parent is one
            // segment up.
            UriUtilities.GetParentPath(new Resource { ResourceUrl = new Uri("http://h/a/b/"), IsFolder = true }, out parent, out path);
            Assert.Equal("/a/", parent);
            Assert.Equal("/a/b/", path);
        }

        /// <summary>
        /// A domain without a leading dot still gets joined with one, and a path without a leading
        /// slash gets one. Port 80 disappears because Uri.AbsoluteUri omits the scheme's default
        /// port. A blank domain with null path and port yields just the server root.
        /// </summary>
        [Theory]
        [InlineData("http://", "server", "example.com", "path", "8080", "http://server.example.com:8080/path")]
        [InlineData("http://", "server", ".example.com", "/path", "80", "http://server.example.com/path")]
        [InlineData("http://", "server", " ", null, null, "http://server/")]
        public void JoinBuildsAnAddressFromItsParts(string protocol, string server, string domain, string path, string port, string expected)
        {
            Assert.Equal(expected, UriUtilities.Join(protocol, server, domain, path, port).AbsoluteUri);
        }

        [Fact]
        public void JoinRequiresProtocolAndServer()
        {
            // An empty protocol is refused. The Uri extension Join appends a relative segment to a
            // base that ends in a slash.
            Assert.Throws<ArgumentException>(() => UriUtilities.Join("", "server", null, null, null));
            Assert.Equal("http://h/a/b/", new Uri("http://h/a/").Join("b/").AbsoluteUri);
        }

        /// <summary>
        /// A root address is a Server, while one-segment and deeper paths are both Folder, unlike
        /// the UNC checks that tell share from directory.
        /// </summary>
        [Theory]
        [InlineData("http://server/", ResourceType.Server)]
        [InlineData("http://server/share", ResourceType.Folder)]
        [InlineData("http://server/share/dir", ResourceType.Folder)]
        public void ResourceTypeOfAnAddress(string address, ResourceType expected)
        {
            Assert.Equal(expected, UriUtilities.GetResourceType(new Uri(address)));
        }

        [Fact]
        public void LocalDrivesAreNotSupported()
        {
            Assert.Throws<ANUserException>(() => UriUtilities.GetResourceType(new[] { "file://", "", "", "C:/", "0" }));
        }

        [Fact]
        public void FileAndLocalNamesAreDecoded()
        {
            // GetFileName decodes %20 unless its second argument is true. GetLocalName of a server
            // root gives host:port.
            Assert.Equal("b c.txt", UriUtilities.GetFileName(new Uri("http://h/a/b%20c.txt")));
            Assert.Equal("b%20c.txt", UriUtilities.GetFileName(new Uri("http://h/a/b%20c.txt"), true));
            Assert.Equal("h:8080", UriUtilities.GetLocalName(new Uri("http://h:8080/"), false));
        }
    }
}
