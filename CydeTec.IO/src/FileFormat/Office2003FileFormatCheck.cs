/*
 * Recognizes legacy binary Office documents in two steps. First, the first eight bytes must equal
 * a fixed signature. Second, the compound file's table of contents must contain one of the listed
 * root-level streams. The structure check reads the caller's stream through CompoundFileWrapper,
 * which leaves that stream open.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using OpenMcdf;

namespace CydeTec.IO.FileFormat
{
    internal class Office2003FileFormatCheck : BaseFileFormatCheck
    {
        private readonly byte[] FirstEightBytesAsBytes = new byte[] { 0xd0, 0xcf, 0x11, 0xe0, 0xa1, 0xb1, 0x1a, 0xe1 };
        private const ulong FirstEightBytes = 0xE11AB1A1E011CFD0;
        /// <summary>
        /// These entries carry a leading slash because RetrieveToc gives one only to root-level
        /// streams, so only streams at the root can match.
        /// </summary>
        private readonly List<string> _office2003IndicatorFiles = new List<string>{ "/WordDocument", "/Workbook", "/Book", "/PowerPoint Document", "/VisioDocument" };

        protected override bool ValidateSignature(Stream stream)
        {
            stream.Seek(0, SeekOrigin.Begin);
            var buffer = new byte[8];
            if (!FillByteBuffer(stream, ref buffer))
                return false;
            return buffer.SequenceEqual(FirstEightBytesAsBytes);
        }

        public override string FileType
        {
            get { return "Office 2003 File"; }
        }

        public override FileFormatClass FileFormatClass
        {
            get { return FileFormatClass.Office2003; }
        }

        protected override bool ValidateStructure(Stream stream)
        {
            try {
                stream.Seek(0, SeekOrigin.Begin);
                using (var compoundFile = new CompoundFileWrapper(stream)) {
                    var toc = compoundFile.RetrieveToc();

                    return _office2003IndicatorFiles.Any(toc.Contains);
                }
            }
            catch (OpenMcdf.FileFormatException) {
                return false;
            }
        }
    }
}
