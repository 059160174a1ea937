/*
 * Reads and writes transformation sets as XML by mapping them to TransformationSetFile and running
 * XmlSerializer over that type.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using CydeTec.IO.Actions;
using CydeTec.Model.Actions.Transformation;
using CydeTec.Model.IO;

namespace CydeTec.IO.Actions
{
    public class XmlTransformationSerializer : ITransformationSerializer
    {
        public Stream Serialize(IEnumerable<TransformationSet> sets)
        {
            var setIoData = TransformationSetIoMapper.Map(sets);

            var serializer = new XmlSerializer(typeof (TransformationSetFile));
            var stream = new MemoryStream(); 

            serializer.Serialize(stream, setIoData);
            // The stream is rewound so the caller can read the XML from the start; the caller owns
            // the stream and disposes it.
            stream.Position = 0;
            return stream;
        }

        public IEnumerable<TransformationSet> Deserialize(Stream input)
        {
            var serializer = new XmlSerializer(typeof(TransformationSetFile));
            return TransformationSetIoMapper.Map(serializer.Deserialize(input) as TransformationSetFile);
        }
    }
}
