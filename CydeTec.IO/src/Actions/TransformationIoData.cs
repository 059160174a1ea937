/*
 * XML shape of one transformation inside a transformation set, read and written by XmlSerializer
 * and mapped to and from the model Transformation through AutoMapper.
 */
using CydeTec.Model.Actions;
using CydeTec.Model.Actions.Transformation;

namespace CydeTec.IO.Actions
{
    [System.Xml.Serialization.XmlRoot(Namespace = "http://www.records-vendor.example", IsNullable = false, ElementName = "Transformation")]
    public class TransformationIoData
    {
        public TransformationAction TransformationAction { get; set; }
        public TransformationTarget TransformationTarget { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
    }
}
