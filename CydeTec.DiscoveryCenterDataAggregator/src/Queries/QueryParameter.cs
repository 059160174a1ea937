/*
 * A named query parameter whose name and description come from XML attributes; Value is never read
 * from XML and is filled from a data source's dictionary.
 */
using System;
using System.Xml.Serialization;

namespace CydeTec.DiscoveryCenterDataAggregator.Queries
{
    [Serializable]
    public class QueryParameter
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Description { get; set; }

        [XmlIgnore]
        public String Value { get; set; }

        public bool IsValid()
        {
            return !(string.IsNullOrWhiteSpace(Name) || string.IsNullOrWhiteSpace(Description));
        }
    }
}
