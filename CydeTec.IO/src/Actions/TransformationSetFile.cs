/*
 * Root XML document holding the transformation sets, serialized as a TransformationSetFile element
 * with the sets inside a TransformationSets element.
 */
using System.Collections.Generic;

namespace CydeTec.IO.Actions
{
    [System.Xml.Serialization.XmlRoot(Namespace = "http://www.records-vendor.example", IsNullable = false, ElementName = "TransformationSetFile")]
    public class TransformationSetFile
    {
        [System.Xml.Serialization.XmlArray("TransformationSets")]
        public List<TransformationSetIoData> TransformationSets { get; set; }
    }
}
