/*
 * Exercises the address and path string helpers with xUnit: turning file addresses into local and
 * UNC paths, percent decoding, splitting paths into name, extension, directory, ancestors and
 * parent, checking extensions, and writing absolute addresses in another encoding. Each test calls
 * a helper directly and compares it with fixed strings. One test swaps a private static field by
 * reflection and puts the old value back afterwards.
 */
using System;
using System.Reflection;
using System.Text;
using Xunit;

namespace CydeTec.Core.StringUtils.Tests
{
    public class PathAndUriTests
    {
        /// <summary>
        /// Text after '#' names an entry inside an archive and becomes a path segment after the
        /// archive name; %C3%A9 must decode to the single character é.
        /// </summary>
        [Theory]
        [InlineData("file:///C:/a%20b.txt", @"C:\a b.txt")]
        [InlineData("file://srv/share/x.zip#in/y.txt", @"\\srv\share\x.zip\in\y.txt")]
        [InlineData("file://srv/share/caf%C3%A9.txt", @"\\srv\share\café.txt")]
        public void FullDecodeTurnsFileAddressesIntoLocalPaths(string address, string expected)
        {
            Assert.Equal(expected, new UriDecoder().FullDecode(address));
        }

        /// <summary>
        /// The two escapes %C3 and %A9 must be joined into one UTF-8 sequence, not decoded byte by
        /// byte.
        /// </summary>
        [Fact]
        public void DecodeJoinsMultiByteEscapes()
        {
            Assert.Equal("café", "caf%C3%A9".Decode());
            Assert.Equal("a b", UriString.Decode("a%20b"));
        }

        /// <summary>
        /// With trim set, a trailing separator is dropped first, so "dir/sub/" gives "sub"; without
        /// it the name after the last '/' is empty.
        /// </summary>
        [Theory]
        [InlineData("dir/sub/file.txt", false, "file.txt")]
        [InlineData("dir/sub/", true, "sub")]
        [InlineData("dir/sub/", false, "")]
        [InlineData("file.txt", false, "file.txt")]
        public void NamePartIsTheTextAfterTheLastSeparator(string path, bool trim, string expected)
        {
            Assert.Equal(expected, path.NamePart(trim));
        }

        /// <summary>
        /// Only the last extension is removed ("archive.tar.gz" gives "archive.tar"), and text
        /// after '#' is the file name.
        /// </summary>
        [Theory]
        [InlineData("/x/a.zip#b.txt", "b")]
        [InlineData("/x/archive.tar.gz", "archive.tar")]
        [InlineData("/x/a.zip#", "a")]
        [InlineData("noext", "noext")]
        [InlineData("/x.txt", "x")]
        public void FileNameWithoutExtensionLooksInsideZips(string path, string expected)
        {
            Assert.Equal(expected, FileSystemStrings.ANGetFileNameWithoutExtension(path));
            // Without the trailing '#' and with the flag set, "/x/a.zip" must still give "a", the
            // same as "/x/a.zip#".
            Assert.Equal(expected, FileSystemStrings.ANGetFileNameWithoutExtension(path.TrimEnd('#'), true));
        }

        /// <summary>
        /// Only a dot in the last segment counts, so "a.b/c" has no extension.
        /// </summary>
        [Theory]
        [InlineData("d/f.txt", ".txt")]
        [InlineData("a.b/c", "")]
        [InlineData("c", "")]
        public void ExtensionPartIgnoresDotsInFolderNames(string path, string expected)
        {
            Assert.Equal(expected, FileSystemStrings.ANExtensionPart(path));
        }

        /// <summary>
        /// A null path gives an empty string, not an exception.
        /// </summary>
        [Theory]
        [InlineData("a/b/c.txt", "a/b")]
        [InlineData("c.txt", "")]
        [InlineData(null, "")]
        public void DirectoryNameIsTheTextBeforeTheLastSeparator(string path, string expected)
        {
            Assert.Equal(expected, FileSystemStrings.GetDirectoryName(path));
        }

        [Fact]
        public void AncestorsOfAnAddressKeepTheScheme()
        {
            // The string form has no trailing slashes, while the Uri form keeps the port and ends
            // each ancestor with '/'.
            Assert.Equal(new[] { "http://h", "http://h/a", "http://h/a/b" }, FileSystemStrings.GetAncestors("http://h/a/b/c"));
            Assert.Equal(new[] { "http://h:8080/", "http://h:8080/a/", "http://h:8080/a/b/" }, FileSystemStrings.GetAncestors(new Uri("http://h:8080/a/b/c")));
            Assert.Equal(new[] { "a", "a/b", "a/b/c" }, FileSystemStrings.GetAncestorsAndSelf("a/b/c"));
        }

        /// <summary>
        /// The parent keeps its separator, and '#' counts as one: "x/a.zip#doc" gives "x/a.zip#".
        /// </summary>
        [Theory]
        [InlineData("a/b/c", "a/b/")]
        [InlineData("x/a.zip#doc", "x/a.zip#")]
        [InlineData("a/b/", "a/")]
        public void ParentUriKeepsTheSeparator(string uri, string expected)
        {
            Assert.Equal(expected, UriString.ParentUri(uri));
        }

        [Theory]
        [InlineData("a/b/", "b")]
        [InlineData("x/a.zip#doc.txt", "doc.txt")]
        [InlineData("plain", "")]
        public void ResourceFileNameIsTheLastSegment(string uri, string expected)
        {
            Assert.Equal(expected, uri.ResourceFileName());
        }

        /// <summary>
        /// Only one leading dot followed by plain characters passes; no dot, a second dot, '?' or
        /// empty text fails.
        /// </summary>
        [Theory]
        [InlineData(".txt", true)]
        [InlineData("txt", false)]
        [InlineData(".tar.gz", false)]
        [InlineData(".t?t", false)]
        [InlineData("", false)]
        public void ValidExtensionsHaveOneLeadingDotAndNoSpecialCharacters(string extension, bool expected)
        {
            Assert.Equal(expected, UriString.IsValidExtension(extension));
        }

        [Fact]
        public void ZipPathsBecomeFragmentAddresses()
        {
            Assert.Equal("file:///C:/a.zip#d/e.txt", ANUri.ConstructUriWithZipCheck(@"C:\a.zip\d\e.txt").ANAbsoluteUri());
        }

        [Fact]
        public void AbsoluteUriRewritesWholeUtf8SequencesInTheAlternativeEncoding()
        {
            // The field is static, so it is restored in finally to keep other tests from seeing
            // the swapped encoding.
            FieldInfo alternativeEncoding = typeof(ANUri).GetField("_altEnc", BindingFlags.NonPublic | BindingFlags.Static);
            object configured = alternativeEncoding.GetValue(null);
            alternativeEncoding.SetValue(null, Encoding.GetEncoding(28591));
            try
            {
                var uri = new Uri("file:///C:/café 1.txt");
                Assert.Equal("file:///C:/caf%E9%201.txt", uri.ANAbsoluteUri(Encoding.UTF8));
                Assert.Equal("file:///C:/caf%E9%201.txt", uri.ANAbsoluteUriEx(Encoding.UTF8));
                // A character the encoding cannot hold comes out as "%3F%3F".
                Assert.Equal("file:///C:/a%3F%3F.txt", new Uri("file:///C:/a\U0001F600.txt").ANAbsoluteUri());
            }
            finally
            {
                alternativeEncoding.SetValue(null, configured);
            }
        }

        [Fact]
        public void UncPathOfAFileAddressIsDecoded()
        {
            Assert.Equal(@"\\srv\share\a b.txt", new Uri("file://srv/share/a%20b.txt").ANUncPath());
            // A '+' stays a '+', not a space, and é stays as written.
            Assert.Equal(@"\\srv\share\C++ café.txt", new Uri("file://srv/share/C++ café.txt").ANUncPath());
        }
    }
}
