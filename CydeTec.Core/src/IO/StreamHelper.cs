using System.IO;

namespace CydeTec.Core.IO
{
    public static class StreamHelper
    {
        /// <summary>
        /// Converts the supplied abstract stream into a byte array.
        /// <remarks>This method will close the supplied stream upon reading it into the byte array.</remarks>
        /// </summary>
        /// <param name="stream">The stream to read from.</param>
        /// <returns>The bytes read from the stream.</returns>
        public static byte[] ConvertToByteArray(Stream stream)
        {
            #region Guards

            Guard.NotNull(() => stream, stream);

            #endregion

            var length = (int)stream.Length;
            // ReadBytes reads until it has length bytes or the stream ends, so a short read is
            // not padded with zeros.
            var bytes = new BinaryReader(stream).ReadBytes(length);
            stream.Close();

            return bytes;
        }

        /// <summary>
        /// Copies the supplied content into a file with the given file name.
        /// </summary>
        /// <param name="fileName">The file name of the file that should be written.</param>
        /// <param name="stream">The stream containing the content to be written into the file.</param>
        public static void CopyStreamToFile(string fileName, Stream stream)
        {
            #region Guards

            Guard.NotNullOrEmpty(() => fileName, fileName);
            Guard.NotNull(() => stream, stream);

            #endregion


            // Copies in 10 KB blocks until Read returns zero, so the source is consumed from its
            // current position to its end and left open for the caller to dispose. FileMode.Create
            // truncates any existing file.
            var buffer = new byte[10 * 1024];
            // Write the contents of the stream to the file
            using (var targetFile = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                int size;
                while ((size = stream.Read(buffer, 0, 10 * 1024)) > 0)
                    targetFile.Write(buffer, 0, size);
                targetFile.Flush();
                targetFile.Close();
            }
        }

        /// <summary>
        /// Same copy loop as CopyStreamToFile with a 4 KB buffer, but this method closes the input
        /// stream once the copy completes, so callers must not reuse it afterwards.
        /// </summary>
        public static void WriteStream(string filePath, Stream inputStream)
        {
            #region Guards

            Guard.NotNullOrEmpty(() => filePath, filePath);
            Guard.NotNull(() => inputStream, inputStream);

            #endregion

            using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                var buffer = new byte[1024 * 4];
                var length = inputStream.Read(buffer, 0, 1024 * 4);
                while (length > 0)
                {
                    fileStream.Write(buffer, 0, length);
                    length = inputStream.Read(buffer, 0, 1024 * 4);
                }
                inputStream.Close();
                fileStream.Flush();
            }
        }
    }
}
