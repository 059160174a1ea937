using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using OpenMcdf;

namespace CydeTec.IO.Tests
{
    /// <summary>
    /// Makes the documents the tests read: a .docx as a zip of its parts, a .doc-like compound
    /// file, and a MIME message.
    /// </summary>
    internal static class TestFiles
    {
        public const int MimeFileId = 1;

        public static MemoryStream Zip(params string[] namesAndTexts)
        {
            var output = new MemoryStream();
            using (var zip = new ZipOutputStream(output) { IsStreamOwner = false })
            {
                for (var i = 0; i < namesAndTexts.Length; i += 2)
                {
                    zip.PutNextEntry(new ZipEntry(namesAndTexts[i]));
                    var bytes = Encoding.UTF8.GetBytes(namesAndTexts[i + 1]);
                    zip.Write(bytes, 0, bytes.Length);
                    zip.CloseEntry();
                }
            }
            output.Position = 0;
            return output;
        }

        public static MemoryStream Docx(string body = "<doc>HELLO</doc>")
        {
            return Zip(
                "[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"/>",
                "_rels/.rels", "<Relationships/>",
                "word/document.xml", body,
                "word/_rels/document.xml.rels", "<Relationships/>",
                "word/styles.xml", "<s/>");
        }

        /// <summary>
        /// A Word 97-2003 shaped compound file: an object pool, the WordDocument stream, a summary
        /// property set and a data store, which the fingerprint leaves out.
        /// </summary>
        public static MemoryStream CompoundFile(int embeddedObjects = 1)
        {
            var output = new MemoryStream();
            using (var root = RootStorage.Create(output, Version.V3, StorageModeFlags.LeaveOpen))
            {
                var pool = root.CreateStorage("ObjectPool");
                for (var i = 1; i <= embeddedObjects; i++)
                    Write(pool.CreateStorage("_" + i).CreateStream("Ole"), "OLE");
                Write(root.CreateStream("WordDocument"), "WD-BODY");
                Write(root.CreateStream("\u0005SummaryInformation"), "SUMMARY");
                Write(root.CreateStorage("MsoDataStore").CreateStream("Props"), "PROPS");
            }
            output.Position = 0;
            return output;
        }

        /// <summary>
        /// A plain text message; with no subject it has no Subject header, and with an attachment
        /// (Base64 text) it is multipart with the text first.
        /// </summary>
        public static MemoryStream Eml(string subject = "RE: Quarterly report", string attachment = null)
        {
            var text =
                "From: Alice <alice@example.com>\r\n" +
                "To: bob@example.com\r\n" +
                (subject == null ? "" : "Subject: " + subject + "\r\n") +
                "Date: Tue, 01 Jun 2021 10:00:00 +0000\r\n" +
                "MIME-Version: 1.0\r\n" +
                (attachment == null ? "" : "Content-Type: multipart/mixed; boundary=B\r\n\r\n--B\r\n") +
                "Content-Type: text/plain; charset=us-ascii\r\n" +
                "\r\n" +
                "Hello Bob\r\n" +
                (attachment == null ? "" : "--B\r\nContent-Type: application/octet-stream; name=a.bin\r\nContent-Disposition: attachment; filename=a.bin\r\n" +
                    "Content-Transfer-Encoding: base64\r\n\r\n" + attachment + "\r\n--B--\r\n");
            return new MemoryStream(Encoding.ASCII.GetBytes(text));
        }

        private static void Write(Stream stream, string text)
        {
            using (stream)
            {
                var bytes = Encoding.ASCII.GetBytes(text);
                stream.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
