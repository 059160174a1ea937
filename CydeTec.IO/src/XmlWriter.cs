/*
 * Serializes objects to XML with XmlSerializer in three forms: a UTF-8 stream, a string and a
 * file. WriteToFile reuses Write and copies its stream out. ExtendedStringWriter lets the string
 * form declare UTF-8 instead of the UTF-16 that a plain StringWriter reports.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace CydeTec.IO
{
    public static class XmlWriter
    {
        public static Stream Write<T>(T data) where T : class
        {
            var serializer = new XmlSerializer(typeof(T));

            var responseStream = new MemoryStream();

            var writer = new StreamWriter(responseStream, Encoding.UTF8);
            serializer.Serialize(writer, data);

            // Rewound so the caller reads from the start; the caller owns the returned stream.
            responseStream.Position = 0;

            return responseStream;
        }

        public static string WriteToString<T>(T data) where T : class
        {
            var serializer = new XmlSerializer(typeof(T));

            var output = new StringBuilder();
            using (var writer = new ExtendedStringWriter(output, Encoding.UTF8))
            {
                serializer.Serialize(writer, data);

                return output.ToString();
            }
        }

        public static void WriteToFile<T>(T data, string fileName) where T : class
        {
            // Copies in 10,240-byte chunks, and FileMode.Create replaces any existing file of that
            // name.
            const int size = 1024 * 10;
            var buffer = new byte[size];

            using (var fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            using (var dataStream = Write(data))
            {
                int read;
                while ((read = dataStream.Read(buffer, 0, size)) > 0)
                {
                    fileStream.Write(buffer, 0, read);
                }
                fileStream.Flush();
                fileStream.Close();
            }
        }
    }

    public sealed class ExtendedStringWriter : StringWriter
    {
        private readonly Encoding _stringWriterEncoding;

        public ExtendedStringWriter(StringBuilder builder, Encoding desiredEncoding)
            : base(builder)
        {
            this._stringWriterEncoding = desiredEncoding;
        }

        /// <summary>
        /// XmlSerializer takes the encoding named in the XML declaration from this property.
        /// </summary>
        public override Encoding Encoding => _stringWriterEncoding;
    }
}
