/*
 * Deserializes one T from a stream with XmlSerializer, then closes the stream whether
 * deserialization succeeds or throws, so the caller can't reuse it.
 */
using System.IO;
using System.Xml.Serialization;

namespace CydeTec.DiscoveryCenterDataAggregator.XML
{
    static class XmlReader
    {
        public static T Read<T>(Stream stream) where T : class
        {
            var xmlSerializer = new XmlSerializer(typeof(T));

            try
            {
                return xmlSerializer.Deserialize(stream) as T;
            }
            finally
            {
                stream.Close();
                stream.Dispose();
            }
        }
    }
}
