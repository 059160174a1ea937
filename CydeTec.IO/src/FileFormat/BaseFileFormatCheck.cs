/*
 * Shared base for checks that decide whether a seekable stream holds a given file format.
 * IsFileFormat rejects an empty stream and rewinds. It then calls the subclass's ValidateSignature
 * and, only if that passes, ValidateStructure. An EndOfStreamException from either call counts as
 * no match. The protected read helpers let subclasses pull fixed-size values from the stream,
 * reporting a short read as false instead of throwing.
 */
using System;
using System.IO;

namespace CydeTec.IO.FileFormat
{
    internal abstract class BaseFileFormatCheck : IFileFormatCheck
    {
        public abstract string FileType { get; }
        public abstract FileFormatClass FileFormatClass { get; }

        protected abstract bool ValidateSignature(Stream stream);
        protected abstract bool ValidateStructure(Stream stream);
        
        public bool IsFileFormat(Stream fileStream)
        {
            fileStream.Seek(0, SeekOrigin.Begin);

            var result = false;
            // One byte is read to detect an empty stream, which cannot match any format; the
            // stream is then rewound so the subclass sees it from byte 0.
            if (fileStream.ReadByte() == -1)
                return false;

            fileStream.Seek(0, SeekOrigin.Begin);
            try
            {
                if (ValidateSignature(fileStream))
                    result = ValidateStructure(fileStream);
            }
            catch (EndOfStreamException)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Reads two bytes in the machine's byte order through BitConverter; if the single Read
        /// call returns fewer than two, the out value is zero and the result is false.
        /// </summary>
        protected static bool ReadTwoBytes(Stream stream, out ushort shortVal)
        {
            var buffer = new byte[2];
            if (stream.Read(buffer, 0, buffer.Length) < buffer.Length)
            {
                shortVal = new ushort();
                return false;
            }

            shortVal = BitConverter.ToUInt16(buffer, 0);
            return true;
        }

        protected static bool ReadFourBytes(Stream stream, out uint u32Val)
        {
            var buffer = new byte[4];
            if (stream.Read(buffer, 0, buffer.Length) < buffer.Length)
            {                
                u32Val = new uint();
                return false;
            }
            u32Val = BitConverter.ToUInt32(buffer, 0);
            return true;
        }

        protected static bool ReadEightBytes(Stream stream, out ulong uLongVal)
        {
            var buffer = new byte[8];
            if (stream.Read(buffer, 0, buffer.Length) < buffer.Length)
            {                
                uLongVal = new ulong();
                return false;
            }
            uLongVal = BitConverter.ToUInt64(buffer, 0);
            return true;
        }

        protected static bool FillByteBuffer(Stream stream, ref byte[] buffer)
        {
            if (stream.Read(buffer, 0, buffer.Length) < buffer.Length)
            {                
                return false;
            }
            return true;
        }
    }
}
