/*
 * Serializable holder for a list of taxonomy categories. Each category is written as a repeated
 * "category" XML element and also as a data contract member.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace CydeTec.Model.Data.Taxonomy
{
    [Serializable]
    [DataContract]
    public class TaxonomyChild
    {
        [DataMember]
        [XmlElement("category")]
        public List<TaxonomyCategory> Categories { get; set; }
    }
}
