using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace CydeTec.Core.Xml
{
    /// <summary>
    /// XmlSerializer round trips between objects and XML text or documents.
    /// </summary>
    public static class XmlSerializationExtensions
    {
        /// <summary>
        /// Deserialises every element named elementName in the namespace xmlNamespace, at any
        /// depth of the given XML, into a T each, in document order.
        /// </summary>
        public static IEnumerable<T> ToObjectList<T>(this string xml, string elementName, string xmlNamespace)
        {
            var document = new XmlDocument();
            document.LoadXml(xml);

            var serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(elementName) { Namespace = xmlNamespace });
            var result = new List<T>();
            foreach (XmlNode node in document.GetElementsByTagName(elementName, xmlNamespace ?? string.Empty))
            {
                using (var reader = new XmlNodeReader(node))
                {
                    result.Add((T)serializer.Deserialize(reader));
                }
            }
            return result;
        }

        /// <summary>
        /// Serialises obj with XmlSerializer into a new document. Without includeNamespaces the
        /// xsi/xsd declarations are left out; the type's own namespaces are written either way.
        /// </summary>
        public static XmlDocument ToXmlDocument<T>(this T obj, bool includeNamespaces)
        {
            var serializer = new XmlSerializer(obj.GetType());
            var document = new XmlDocument();
            using (var writer = new StringWriter())
            {
                if (includeNamespaces)
                {
                    serializer.Serialize(writer, obj);
                }
                else
                {
                    var noNamespaces = new XmlSerializerNamespaces();
                    noNamespaces.Add(string.Empty, string.Empty);
                    serializer.Serialize(writer, obj, noNamespaces);
                }
                document.LoadXml(writer.ToString());
            }
            return document;
        }
    }
}
