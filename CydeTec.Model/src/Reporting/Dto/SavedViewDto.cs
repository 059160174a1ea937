using System.Runtime.Serialization;
using CydeTec.Model.MetaData.Dto;

namespace CydeTec.Model.Reporting.Dto
{
    /// <summary>
    /// The saved view dto.
    /// </summary>
    [DataContract]
    public class SavedViewDto
    {
        /// <summary>
        /// Gets or sets the hash key.
        /// </summary>
        [DataMember]
        public string HashKey { get; set; }

        /// <summary>
        /// Gets or sets id.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets name.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets report type.
        /// </summary>
        [DataMember]
        public ReportTypeDto ReportType { get; set; }

        /// <summary>
        /// Gets or sets report type name.
        /// </summary>
        [DataMember]
        public string ReportTypeName { get; set; }

        /// <summary>
        /// Gets or sets metadata field.
        /// </summary>
        [DataMember]
        public FieldDefinitionDto MetadataField { get; set; }

        /// <summary>
        /// Gets or sets master strategy.
        /// </summary>
        [DataMember]
        public MasterSelectionStrategyDto MasterStrategy { get; set; }

        /// <summary>
        /// Gets or sets filter.
        /// </summary>
        [DataMember]
        public ReportFilterDto Filter { get; set; }

        /// <summary>
        /// Gets or sets the aggregation mode.
        /// </summary>
        [DataMember]
        public string AggregationMode { get; set; }

        /// <summary>
        /// Gets or sets order by.
        /// </summary>
        [DataMember]
        public string OrderBy { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether include no value results.
        /// </summary>
        [DataMember]
        public bool IncludeNoValueResults { get; set; }

        /// <summary>
        /// Gets or sets heat scale type.
        /// </summary>
        [DataMember]
        public int HeatScaleType { get; set; }

        /// <summary>
        /// Gets or sets the created by.
        /// </summary>
        [DataMember]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is temp.
        /// </summary>
        [DataMember]
        public bool IsTemp { get; set; }

        /// <summary>
        /// Gets or sets a value indcating whether the data table should be precached.
        /// </summary>
        [DataMember]
        public bool PreCacheDataTable { get; set; }

        /// <summary>
        /// Gets or sets depth.
        /// </summary>
        [DataMember]
        public int Depth { get; set; }
    }
}
