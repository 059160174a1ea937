/*
 * Recognizes zip-packaged Office documents in two steps. First, the first four bytes, read in the
 * machine's byte order, must equal FirstFourBytesZipFile. Second, the archive must contain one of
 * the listed main part names. The archive is opened with leaveOpen, so disposing the ZipFile does
 * not close the caller's stream.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;

namespace CydeTec.IO.FileFormat
{
    internal class OfficeXmlFileFormatCheck : BaseFileFormatCheck
    {
        private const ulong FirstEightBytesOfficeXml = 0x0006001404034B50;
        private const uint FirstFourBytesZipFile = 0x04034b50;
        private readonly List<string> _officeXmlIndicatorFiles = new List<string> { "word/document.xml", "xl/workbook.xml", "ppt/presentation.xml", "visio/document.xml" };

        public override string FileType
        {
            get { return "Office 2007 File"; }
        }

        public override FileFormatClass FileFormatClass
        {
            get { return FileFormatClass.OfficeXml; }
        }

        private bool IsZipFileWithExpectedFlags(Stream stream)
        {
            stream.Seek(0, SeekOrigin.Begin);
            ulong firstEightBytes;
            if (!ReadEightBytes(stream, out firstEightBytes))
                return false;

            return firstEightBytes == FirstEightBytesOfficeXml;
        }

        protected override bool ValidateSignature(Stream stream)
        {
            stream.Seek(0, SeekOrigin.Begin);
            uint firstFourBytes;
            if (!ReadFourBytes(stream, out firstFourBytes))
                return false;

            return firstFourBytes == FirstFourBytesZipFile;
        }
        
        protected override bool ValidateStructure(Stream stream)
        {
            try {
                stream.Seek(0, SeekOrigin.Begin);
                using (var zipFile = new ZipFile(stream, leaveOpen: true)) {
                    // With ignoreCase set to false, FindEntry matches names case-sensitively and
                    // returns -1 when the entry is absent; a single hit is enough.
                    return _officeXmlIndicatorFiles.Any(signatureFile => zipFile.FindEntry(signatureFile, false) != -1);
                }
            }
            catch (ZipException) {
                // A damaged archive makes ZipFile throw ZipException, which is treated as no
                // match.
                return false;
            }
        }
    }
}
