/*
 * Deserializes an XML stream into a T. The finally block closes and disposes the stream whether or
 * not deserialization throws, so callers must not use the stream afterwards.
 */
using System.IO;
using System.Xml.Serialization;
using CydeTec.Core;

namespace CydeTec.IO
{
    public static class XmlReader
    {
        public static T Read<T>(Stream stream) where T : class
        {
            Guard.ArgumentNull(stream, nameof(stream));

            var deserializer = new XmlSerializer(typeof(T));

            try
            {
                return deserializer.Deserialize(stream) as T;
            }
            finally
            {
                stream.Close();
                stream.Dispose();
            }
        }
    }
}
