/*
 * Holds a search string and a boolean search string. XmlSerializer writes them as the attributes
 * search_string and boolean_search, and DataContractSerializer writes them as data members.
 */
using System;

namespace CydeTec.Model.Data.Taxonomy 
{
   [Serializable]
   [System.Runtime.Serialization.DataContractAttribute()]
   public class StoredSearch
   {
      [System.Xml.Serialization.XmlAttributeAttribute("search_string")]
      [System.Runtime.Serialization.DataMemberAttribute()]
      public string SearchString
      {
         get;
         set;
      }

      [System.Xml.Serialization.XmlAttributeAttribute("boolean_search")]
      [System.Runtime.Serialization.DataMemberAttribute()]
      public string BooleanSearch
      {
         get;
         set;
      }
   }
}
