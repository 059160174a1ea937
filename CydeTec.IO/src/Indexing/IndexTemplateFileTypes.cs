/*
 * XML shapes for an index configuration export: a root element holding a list of configurations,
 * each with its analysis types, metadata field names, options, conditional filters, size limit and
 * extensions.
 */
namespace CydeTec.IO.Indexing
{
    using System;
    using System.Xml.Serialization;
    using Core.Collections;
    using System.Collections.Generic;

    [XmlRoot("IndexConfigurationsExport", Namespace="http://www.garvilor.com", IsNullable=false)]
    public class IndexTemplateFile
    {
        /// <summary>
        /// Null or empty after deserializing is treated by the mapper as no templates.
        /// </summary>
        [XmlArray("Configurations", Namespace = "http://www.garvilor.com", IsNullable=true)]
		public List<SerializableIndexTemplate> Templates { get; set; }
    }

    [XmlRoot("AnalysisType", Namespace="http://www.garvilor.com", IsNullable=false)]
    public class SerializableAnalysisType
    {

        public short Id { get; set; }

        public SerializableDictionary<string, string> Options { get; set; }

    }

    [XmlRoot("ConditionalAnalysisFilter", Namespace="http://www.garvilor.com", IsNullable=false)]
    public class SerializableConditionalAnalysisFilter
    {
        public string FieldName { get; set; }

        /// <summary>
        /// The name of a ConditionalAnalysisFilterType member, parsed with Enum.Parse, so any other
        /// text throws.
        /// </summary>
        public string Type { get; set; }

        public bool IsAnalysisField { get; set; }
    
    }

    [XmlRoot("IndexConfiguration", Namespace="http://www.garvilor.com", IsNullable=false)]
    public class SerializableIndexTemplate
    {

        public string Name { get; set; }

        public DateTime? DateModified { get; set; }

        public List<SerializableAnalysisType> AnalysisTypes { get; set; }

        /// <summary>
        /// Every name must resolve to a field id, or mapping throws ImportException.
        /// </summary>
        public List<string> MetadataFieldNames { get; set; }

        public SerializableDictionary<string, string> Options { get; set; }

        public List<SerializableConditionalAnalysisFilter> ConditionalAnalysisFilters { get; set; }

		/// <summary>
		/// Used only when positive and Options has no MAX_FILE_SIZE_MB entry; otherwise the limit
		/// defaults to 20.
		/// </summary>
		public int MaxFileSizeForAnalysis { get; set; }

        public List<string> ExtensionsForAnalysis { get; set; }
    }

}
