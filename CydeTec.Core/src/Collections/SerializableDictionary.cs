/*
 * Adds IXmlSerializable to Dictionary so XmlSerializer can store it within an object graph.
 * WriteXml emits one item element per pair, holding a key and a value element whose content is
 * written by a separate XmlSerializer for TKey and for TValue. ReadXml walks the same shape back
 * into the dictionary.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace CydeTec.Core.Collections
{
    /// <summary>
    /// A Dictionary that XmlSerializer can write and read, as
    /// &lt;item&gt;&lt;key&gt;…&lt;/key&gt;&lt;value&gt;…&lt;/value&gt;&lt;/item&gt; elements.
    /// </summary>
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        private const string ItemElement = "item";
        private const string KeyElement = "key";
        private const string ValueElement = "value";

        public SerializableDictionary()
        {
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            var keySerializer = new XmlSerializer(typeof(TKey));
            var valueSerializer = new XmlSerializer(typeof(TValue));

            // An empty <dictionary/> has no end tag, so once the reader has moved past it there is
            // nothing left to consume; reading an end element here would fail.
            var isEmpty = reader.IsEmptyElement;
            reader.Read();
            if (isEmpty)
                return;

            reader.MoveToContent();
            while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
            {
                // Any node other than an item element is skipped, so unexpected content does not
                // stop the load.
                if (reader.NodeType != XmlNodeType.Element || reader.LocalName != ItemElement)
                {
                    reader.Skip();
                    reader.MoveToContent();
                    continue;
                }

                reader.ReadStartElement(ItemElement);
                reader.MoveToContent();
                reader.ReadStartElement(KeyElement);
                var key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.MoveToContent();
                reader.ReadStartElement(ValueElement);
                var value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.MoveToContent();
                reader.ReadEndElement();
                reader.MoveToContent();

                // The indexer is used rather than Add, so a key that appears twice in the XML
                // keeps its last value instead of throwing.
                this[key] = value;
            }
            // Consumes the dictionary's own end tag, leaving the reader on the next sibling as
            // IXmlSerializable requires.
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            var keySerializer = new XmlSerializer(typeof(TKey));
            var valueSerializer = new XmlSerializer(typeof(TValue));
            var noNamespaces = new XmlSerializerNamespaces();
            // Mapping an empty prefix to an empty namespace stops the inner serializers from
            // adding xsi and xsd declarations to every key and value.
            noNamespaces.Add(string.Empty, string.Empty);

            foreach (var pair in this)
            {
                writer.WriteStartElement(ItemElement);
                writer.WriteStartElement(KeyElement);
                keySerializer.Serialize(writer, pair.Key, noNamespaces);
                writer.WriteEndElement();
                writer.WriteStartElement(ValueElement);
                valueSerializer.Serialize(writer, pair.Value, noNamespaces);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
    }
}
