/*
 * Carries a field definition's settings across a data-contract boundary.
 * MetaDataBuilder.BuildFieldDefinition reads Type to pick the concrete field kind, checks only the
 * members that kind needs, and leaves the rest to AutoMapper.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CydeTec.Core;

namespace CydeTec.Model.MetaData.Dto
{
    [DataContract]
    public class FieldDefinitionDto
    {
        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        public virtual string Name { get; set; }
        [DataMember]
        public virtual string Description { get; set; }
        [DataMember]
        public virtual string Type { get; set; }
        [DataMember]
        public virtual bool IsForClassification { get; set; }
        [DataMember]
        public virtual bool IsForOlapReporting { get; set; }
        [DataMember]
        public virtual bool IsForMarkup { get; set; }
        [DataMember]
        public virtual bool IsForManagementReporting { get; set; }
        [DataMember]
        public virtual bool IsMandatory { get; set; }
        /// <summary>
        /// Must be non-empty when Type is either classification type.
        /// </summary>
        [DataMember]
        public virtual string TaxonomyName { get; set; }
        [DataMember]
        public virtual string TaxonomyNode { get; set; }
        /// <summary>
        /// Must be non-empty for the best, any and proximity rule types. Proximity types also need
        /// at least two entries.
        /// </summary>
        [DataMember]
        public virtual IEnumerable<ExtractionRuleDto> Rules { get; set; }
        [DataMember]
        public virtual string MatchStrategy { get; set; }
        [DataMember]
        public virtual bool IsAllValuesStrategy { get; set; }
        [DataMember]
        public virtual int MaxValues { get; set; }
        [DataMember]
        public virtual bool IsContentAnalysisRequired { get; set; }
        [DataMember]
        public virtual bool IsRuleDataTypeEnforced { get; set; }
        /// <summary>
        /// For proximity types, its sum with AfterProximity must exceed zero: 0 and 3 passes, while
        /// 0 and 0 throws.
        /// </summary>
        [DataMember]
        public virtual int BeforeProximity { get; set; }
        [DataMember]
        public virtual int AfterProximity { get; set; }
        /// <summary>
        /// Optional. When it is set with a positive Id, that Id must appear among Rules.
        /// </summary>
        [DataMember]
        public virtual ExtractionRuleDto ValueRule { get; set; }
        /// <summary>
        /// When true on a markup field, Choices must be non-empty.
        /// </summary>
        [DataMember]
        public virtual bool IsRestricted { get; set; }
        [DataMember]
        public virtual IEnumerable<string> Choices { get; set; }
    }
}
