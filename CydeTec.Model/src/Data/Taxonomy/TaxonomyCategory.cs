/*
 * One category node of a taxonomy, using the same XML and data contract attributes as Taxonomy.
 * XmlSerializer calls the ShouldSerialize methods by naming convention, so unset dates are left
 * out of the XML. DocumentIds and DocumentCount travel only through DataContractSerializer,
 * because XmlIgnore hides them from XML.
 */
using System;
using System.Collections.Generic;

namespace CydeTec.Model.Data.Taxonomy 
{
   [Serializable]
   [System.Runtime.Serialization.DataContractAttribute()]
   public class TaxonomyCategory
   {
      [System.Xml.Serialization.XmlAttributeAttribute("name")]
      [System.Runtime.Serialization.DataMemberAttribute()]
      public string Name
      {
         get;
         set;
      }

      [System.Xml.Serialization.XmlAttributeAttribute("homepage")]
      [System.Runtime.Serialization.DataMemberAttribute()]
      public string Homepage
      {
         get;
         set;
      }

      [System.Xml.Serialization.XmlAttributeAttribute("linkbases")]
      [System.Runtime.Serialization.DataMemberAttribute()]
      public string Linkbases
      {
         get;
         set;
      }

      [System.Xml.Serialization.XmlAttributeAttribute("modified_date")]
      [System.Runtime.Serialization.DataMemberAttribute()]
      public System.DateTime ModifiedDate
      {
         get;
         set;
      }

      [System.Xml.Serialization.XmlAttributeAttribute("creation_date")]
      [System.Runtime.Serialization.DataMemberAttribute()]
      public System.DateTime CreationDate
      {
         get;
         set;
      }

      [System.Xml.Serialization.XmlAttributeAttribute("node_id")]
      [System.Runtime.Serialization.DataMemberAttribute()]
      public int NodeId
      {
         get;
         set;
      }

      /// <summary>
      /// Written as a nested stored_search element that holds StoredSearch's attributes, and
      /// omitted when null.
      /// </summary>
      [System.Xml.Serialization.XmlElementAttribute("stored_search")]
      [System.Runtime.Serialization.DataMemberAttribute()]
      public StoredSearch StoredSearch
      {
         get;
         set;
      }

      [System.Xml.Serialization.XmlElementAttribute("children")]
      [System.Runtime.Serialization.DataMemberAttribute()]
      public TaxonomyChild Children
      {
         get;
         set;
      }

      /// <summary>
      /// A ModifiedDate still at DateTime.MinValue, the default for DateTime, counts as unset and
      /// its attribute is omitted. Any later date is written.
      /// </summary>
      public bool ShouldSerializeModifiedDate()
      {
         return ModifiedDate > DateTime.MinValue;
      }

      /// <summary>
      /// Applies the same MinValue rule to the creation_date attribute.
      /// </summary>
      public bool ShouldSerializeCreationDate()
      {
         return CreationDate > DateTime.MinValue;
      }

      /// <summary>
      /// XmlIgnore plus DataMember means these ids appear in data contract output but not in XML.
      /// </summary>
      [System.Xml.Serialization.XmlIgnore]
      [System.Runtime.Serialization.DataMemberAttribute()]
      public IEnumerable<int> DocumentIds { get; set; }

      [System.Xml.Serialization.XmlIgnore]
      [System.Runtime.Serialization.DataMemberAttribute()]
      public int DocumentCount { get; set; }
   }
}
