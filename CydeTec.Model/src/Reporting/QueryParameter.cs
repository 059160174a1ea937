/*
 * Describes one query parameter whose Name and Description are XML attributes. Value is excluded
 * from the XML.
 */
using System;
using System.Xml.Serialization;

namespace CydeTec.Model.Reporting
{
    [Serializable]
    public class QueryParameter
    {
        #region Public Properties

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Description { get; set; }

        [XmlIgnore]
        public string Value { get; set; }

        #endregion

        #region Public Methods

        public bool IsValid()
        {
            // A whitespace-only name or description counts as missing, which makes the owning
            // CustomQuery invalid.
            return !string.IsNullOrWhiteSpace(Name) && !string.IsNullOrWhiteSpace(Description);
        }

        #endregion
    }
}
