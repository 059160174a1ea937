/*
 * Root object of a taxonomy document. XmlSerializer maps it to a taxonomy element: its scalar
 * properties become attributes and Children becomes a nested children element. The DataContract
 * attributes let DataContractSerializer handle the same type.
 */
using System;

namespace CydeTec.Model.Data.Taxonomy 
{
   [Serializable]
   [System.Runtime.Serialization.DataContractAttribute()]
   [System.Xml.Serialization.XmlRootAttribute("taxonomy", Namespace="http://www.cydetec.com/Schemas/Taxonomy.xsd")]
   public class Taxonomy
   {
      [System.Xml.Serialization.XmlAttributeAttribute("name")]
      [System.Runtime.Serialization.DataMemberAttribute()]
      public string Name
      {
         get;
         set;
      }

      /// <summary>
      /// There is no ShouldSerialize method for this date, unlike in TaxonomyCategory, so
      /// XmlSerializer always writes the attribute, even for DateTime.MinValue.
      /// </summary>
      [System.Xml.Serialization.XmlAttributeAttribute("creation_date")]
      [System.Runtime.Serialization.DataMemberAttribute()]
      public System.DateTime CreationDate
      {
         get;
         set;
      }

      /// <summary>
      /// Like CreationDate, this is written as an attribute whatever its value.
      /// </summary>
      [System.Xml.Serialization.XmlAttributeAttribute("last_modified_date")]
      [System.Runtime.Serialization.DataMemberAttribute()]
      public System.DateTime LastModifiedDate
      {
         get;
         set;
      }

      [System.Xml.Serialization.XmlAttributeAttribute("supporting_linkbase")]
      [System.Runtime.Serialization.DataMemberAttribute()]
      public string SupportingLinkbase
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

      /// <summary>
      /// An int attribute, so XmlSerializer writes it even when it is 0.
      /// </summary>
      [System.Xml.Serialization.XmlAttributeAttribute("last_node_id")]
      [System.Runtime.Serialization.DataMemberAttribute()]
      public int LastNodeId
      {
         get;
         set;
      }

      /// <summary>
      /// The only element-valued member here. XmlSerializer leaves a null value out of the XML.
      /// </summary>
      [System.Xml.Serialization.XmlElementAttribute("children")]
      [System.Runtime.Serialization.DataMemberAttribute()]
      public TaxonomyChild Children
      {
         get;
         set;
      }
   }
}
