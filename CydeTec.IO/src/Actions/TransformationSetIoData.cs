/*
 * XML shape of one named transformation set; its transformations are written as items of a
 * Transformations element and converted by TransformationSetIoMapper.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CydeTec.IO.Actions
{
    [System.Xml.Serialization.XmlRoot(Namespace = "http://www.records-vendor.example", IsNullable = false, ElementName = "TransformationSet")]
    public class TransformationSetIoData
    {
        public string Name { get; set; }
        [System.Xml.Serialization.XmlArray("Transformations")]
        public List<TransformationIoData> Transformations { get; set; }
    }
}
