/*
 * Holds a named SQL query and its parameters in the shape XmlSerializer reads and writes. Name and
 * Description are attributes, parameters sit under a Parameters element, and IsCorrupt is kept out
 * of the XML. IsValid decides whether the query is usable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace CydeTec.Model.Reporting
{
    [Serializable]
    public class CustomQuery
    {
        #region Public Constructors

        public CustomQuery()
        {
            // Starting with an empty list lets IsValid call All without a null check. All over an
            // empty list returns true.
            QueryParameters = new List<QueryParameter>();
        }

        #endregion

        #region Public Properties

        public string Id { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Description { get; set; }

        [XmlArray("Parameters", IsNullable = true)]
        [XmlArrayItem("Parameter", typeof(QueryParameter))]
        public List<QueryParameter> QueryParameters { get; set; }

        public string SqlQuery { get; set; }

        [XmlIgnore]
        public bool IsCorrupt { get; set; }

        #endregion

        #region Public Methods

        public bool IsValid()
        {
            if (
                !string.IsNullOrWhiteSpace(Id) &&
                !string.IsNullOrWhiteSpace(Name) &&
                !string.IsNullOrWhiteSpace(SqlQuery))
            {
                // This is reached only when Id, Name and SqlQuery all hold non-whitespace text.
                // One invalid parameter fails the whole query.
                return QueryParameters.All(p => p.IsValid());
            }

            return false;
        }

        #endregion
    }
}
