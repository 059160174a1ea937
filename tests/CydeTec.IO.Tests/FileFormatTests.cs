/*
 * xUnit tests of format sniffing and of the filtered streams built for each format class. Samples
 * pairs a sample name with the class FileFormatSniffer must report, and Sample builds a fresh
 * stream for each case. The fact tests compare all of a filtered stream's text, read as ASCII,
 * with the kept parts joined end to end.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using CydeTec.Core;
using CydeTec.IO.FileFormat;
using CydeTec.IO.FilteredStreams;
using Xunit;

namespace CydeTec.IO.Tests
{
    public class FileFormatTests
    {
        /// <summary>
        /// Besides the two recognized classes, the cases cover a plain zip that is not an Office
        /// package, a damaged compound file, plain text and an empty stream, all of which must give
        /// Unknown.
        /// </summary>
        public static TheoryData<string, FileFormatClass> Samples => new TheoryData<string, FileFormatClass>
        {
            { "docx", FileFormatClass.OfficeXml },
            { "compound", FileFormatClass.Office2003 },
            { "compound with 100 embedded objects", FileFormatClass.Office2003 },
            { "zip", FileFormatClass.Unknown },
            { "corrupt compound", FileFormatClass.Unknown },
            { "text", FileFormatClass.Unknown },
            { "empty", FileFormatClass.Unknown }
        };

        private static Stream Sample(string name)
        {
            switch (name)
            {
                case "docx": return TestFiles.Docx();
                case "compound": return TestFiles.CompoundFile();
                case "compound with 100 embedded objects": return TestFiles.CompoundFile(100);
                case "zip": return TestFiles.Zip("notes.txt", "hello");
                // The compound file signature followed by a header that is not one.
                case "corrupt compound": return new MemoryStream(new byte[] { 0xd0, 0xcf, 0x11, 0xe0, 0xa1, 0xb1, 0x1a, 0xe1 }.Concat(Enumerable.Repeat((byte)0xff, 1024)).ToArray());
                case "text": return new MemoryStream(Encoding.ASCII.GetBytes("just some text"));
                // Any name not matched above, "empty" included, gives an empty stream.
                default: return new MemoryStream();
            }
        }

        [Theory]
        [MemberData(nameof(Samples))]
        public void SnifferTellsTheFormatClass(string sample, FileFormatClass expected)
        {
            Assert.Equal(expected, FileFormatSniffer.SniffFileFormat(Sample(sample)));
        }

        [Fact]
        public void DocxSniffedThenFiltersToItsOfficePartsWithoutRelationships()
        {
            var docx = TestFiles.Docx();

            // The filtered stream below is built on the same stream the sniffer has just read
            // from.
            Assert.Equal(FileFormatClass.OfficeXml, FileFormatSniffer.SniffFileFormat(docx));
            Assert.Equal("<doc>HELLO</doc><s/>", ReadAll(FilteredStreamFactory.CreateFilteredStream(docx, FileFormatClass.OfficeXml)));

            // A well-compressed part read in small chunks: many reads come from one block of the zip.
            var body = "<doc>" + new string('a', 100000) + "</doc>";
            var text = new StringBuilder();
            // A 16-byte buffer forces thousands of reads across the 100,000-character part, so a
            // byte lost or repeated at a read boundary would show.
            var buffer = new byte[16];
            using (var filtered = FilteredStreamFactory.CreateFilteredStream(TestFiles.Docx(body), FileFormatClass.OfficeXml))
            {
                int read;
                while ((read = filtered.Read(buffer, 0, buffer.Length)) > 0)
                    text.Append(Encoding.ASCII.GetString(buffer, 0, read));
            }
            // The "<s/>" that follows the body in the first assertion must follow the long body
            // too.
            Assert.Equal(body + "<s/>", text.ToString());
        }

        [Fact]
        public void CompoundFileFiltersToItsStreamsWithoutPropertiesAndDataStore()
        {
            Assert.Equal("OLEWD-BODY", ReadAll(FilteredStreamFactory.CreateFilteredStream(TestFiles.CompoundFile(), FileFormatClass.Office2003)));
        }

        /// <summary>
        /// Each case expects the subject lower-cased without its "RE: " prefix, then the body, then
        /// the attachment's base64 text; a null subject or attachment adds nothing.
        /// </summary>
        [Theory]
        [InlineData("RE: Quarterly report", null, "quarterly report" + "HelloBob")]
        [InlineData(null, null, "HelloBob")]
        [InlineData("Hi", "AP8=", "hi" + "HelloBob" + "AP8=")]
        public void EmailFiltersToDateSenderSubjectBodyAndAttachments(string subject, string attachment, string expected)
        {
            var filtered = FilteredStreamFactory.CreateFilteredStream(TestFiles.Eml(subject, attachment), FileFormatClass.Email, true, TestFiles.MimeFileId);

            // Every case starts with the date in round-trip UTC form and the sender address,
            // before the parts that vary.
            Assert.Equal("2021-06-01T10:00:00.0000000Z" + "alice@example.com" + expected, ReadAll(filtered));
        }

        [Fact]
        public void UnknownFormatHasNoFilteredStream()
        {
            // Unknown is refused with an ANException rather than given a filtered stream.
            var error = Assert.Throws<ANException>(() => FilteredStreamFactory.CreateFilteredStream(new MemoryStream(), FileFormatClass.Unknown));
            Assert.Equal("No filtered stream implementation for format class Unknown", error.Message);
        }

        private static string ReadAll(Stream filtered)
        {
            // The StreamReader closes the stream it wraps, and the outer using disposes it once
            // more.
            using (filtered)
            using (var reader = new StreamReader(filtered, Encoding.ASCII))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
