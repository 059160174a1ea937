/*
 * Data contracts describing an extraction rule and the keyword, property and property-group data
 * it can refer to. MetaDataBuilder.BuildExtractionRule switches on Type and validates only the
 * members that rule kind uses.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CydeTec.Core.StringUtils;

namespace CydeTec.Model.MetaData.Dto
{
    [DataContract]
    public class ExtractionRuleDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// Accepted values are the regex, filePathRegex, keyword, property and connectorProperty
        /// class names; anything else throws.
        /// </summary>
        [DataMember]
        public string Type { get; set; }
        /// <summary>
        /// Must be positive as an int. Values at or above NationalIdentifier get a validator chosen
        /// by DataSubType and are then stored as NationalIdentifier.
        /// </summary>
        [DataMember]
        public RuleDataType DataType { get; set; }
        [DataMember]
        public string DataSubType { get; set; }
        [DataMember]
        public MaskingPart MaskingPart { get; set; }
        [DataMember]
        public int MaskingPercentage { get; set; }
        /// <summary>
        /// Regex rules reject null, empty or whitespace-only text here.
        /// </summary>
        [DataMember]
        public string Expression { get; set; }
        [DataMember]
        public int CaptureIndex { get; set; }
        [DataMember]
        public bool CaseSensitive { get; set; }
        [DataMember]
        public PropertyGroupDto PropertyGroup { get; set; }
        [DataMember]
        public PropertyDto Property { get; set; }
        [DataMember]
        public bool IsCustomProperty { get; set; }
        [DataMember]
        public string CustomPropertyName { get; set; }
        /// <summary>
        /// A keyword rule needs at least one keyword here or non-blank KeywordArgs.
        /// </summary>
        [DataMember]
        public IEnumerable<KeywordDto> Keywords { get; set; }
        [DataMember]
        public string KeywordArgs { get; set; }
    }

    [DataContract]
    public class KeywordDto
    {
        [DataMember]
        public string Term { get; set; }
        [DataMember]
        public bool CaseSensitive { get; set; }
        /// <summary>
        /// Each synonym is itself a KeywordDto, so keywords can nest to any depth.
        /// </summary>
        [DataMember]
        public IEnumerable<KeywordDto> Synonyms { get; set; }
    }

    [DataContract]
    public class PropertyDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string UniqueName { get; set; }
        /// <summary>
        /// PropertyDto and PropertyGroupDto refer to each other, so a populated object graph can
        /// contain cycles.
        /// </summary>
        [DataMember]
        public PropertyGroupDto Group { get; set; }
    }

    [DataContract]
    public class PropertyGroupDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string ExtractorClass { get; set; }
        [DataMember]
        public IEnumerable<PropertyDto> Properties { get; set; }
        [DataMember]
        public bool HasCustomPropertySupport { get; set; }
    }
}
