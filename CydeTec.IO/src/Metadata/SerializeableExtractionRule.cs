/*
 * Flat, XML-serializable form of one extraction rule. It holds every member any kind of rule may
 * use, and SerializeableMetadataMapper fills only those of the rule's kind, leaving the rest at
 * their defaults.
 */
using CydeTec.Core.StringUtils;

namespace CydeTec.IO.Metadata
{
	public class SerializeableExtractionRule
	{
		public int Id { get; set; }
		public string DataType { get; set; }
		public string Name { get; set; }
		public string Tags { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// Holds the rule's class; on import, the values "property" and "connectorProperty" decide
		/// how the property members are resolved.
		/// </summary>
		public string Type { get; set; }
		public string TypeName { get; set; }
		public string DataSubType { get; set; }
		public string Expression { get; set; }
		public int CaptureIndex { get; set; }
		public bool CaseSensitive { get; set; }
		public int PropertyId { get; set; }
		public string CustomPropertyName { get; set; }
		public int CustomPropertyTypeId { get; set; }
		public string FilePropertyId { get; set; }
		public string FilePropertyName { get; set; }
		public string ConnectorPropertyName { get; set; }
		public string Keywords { get; set; }
		public decimal MaskingPercentage { get; set; }
		public MaskingPart MaskingPart { get; set; }
    }
}
