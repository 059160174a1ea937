/*
 * Format check whose signature test accepts a stream only if its first two bytes equal
 * FirstTwoBytes and its next two bytes equal either the JFIF or the EXIF constant.
 */
using System;
using System.IO;

namespace CydeTec.IO.FileFormat
{
    internal class JpegFileFormatCheck : BaseFileFormatCheck
    {
        /// <summary>
        /// Values are compared as BitConverter reads them, in the machine's byte order; on a
        /// little-endian machine 0xD8FF matches a stream that starts with byte 0xFF followed by
        /// 0xD8.
        /// </summary>
        private const ushort FirstTwoBytes = 0xD8FF;
        private const ushort SecondTwoBytesJfif = 0xE0FF;
        private const ushort SecondTwoBytesExif = 0xE1FF;

        protected override bool ValidateSignature(Stream stream)
        {
            stream.Seek(0, SeekOrigin.Begin);
            ushort firstTwo;
            if(!ReadTwoBytes(stream, out firstTwo))
                return false;

            if (firstTwo == FirstTwoBytes) // D8FF
            {
                ushort secondTwo;
                if (!ReadTwoBytes(stream, out secondTwo))
                    return false;

                return secondTwo == SecondTwoBytesJfif || secondTwo == SecondTwoBytesExif; // E0FF, E1FF
            }
            return false;
        }

        protected override bool ValidateStructure(Stream stream)
        {
            stream.Seek(0, SeekOrigin.Begin);
            throw new NotImplementedException();
        }

        public override string FileType
        {
            get { return "JPEG File"; }
        }
        public override FileFormatClass FileFormatClass
        {
            get { return FileFormatClass.Unknown; }
        }
    }
}
