/*
 * One query definition deserialized from an XML file, with name and description as attributes and
 * the SQL and parameter list as elements. Id and IsCorrupt are set after loading, and IsValid
 * decides whether the query may run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace CydeTec.DiscoveryCenterDataAggregator.Queries
{
	[Serializable]
	public class CustomQuery
	{
		public CustomQuery()
		{
			// Starting with an empty list gives IsValid's All call a list to check when no
			// parameters are set.
			QueryParameters = new List<QueryParameter>();
		}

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

		public bool IsValid()
		{
			// A corrupt placeholder from GetQuery has only Id set, so it fails here.
			if (string.IsNullOrWhiteSpace(Id)
				|| string.IsNullOrWhiteSpace(Name)
				|| string.IsNullOrWhiteSpace(SqlQuery))
			{
				return false;
			}

			return QueryParameters.All(p => p.IsValid());
		}
	}
}
