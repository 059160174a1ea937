using System.Runtime.Serialization;
using CydeTec.Model.Topology.Dto;

namespace CydeTec.Model.Reporting.Dto
{
    /// <summary>
    /// a DTO for the report filter
    /// </summary>
    [DataContract]
    public class ReportFilterDto
    {
        /// <summary>
        /// Gets or sets aoi.
        /// </summary>
        [DataMember]
        public AoiSummaryDto Aoi { get; set; }

        /// <summary>
        /// Gets or sets start location.
        /// </summary>
        [DataMember]
        public LocationDto StartLocation { get; set; }

        /// <summary>
        /// Gets or sets date type.
        /// </summary>
        [DataMember]
        public string DateType { get; set; }

        /// <summary>
        /// Gets or sets min date value.
        /// </summary>
        [DataMember]
        public string MinDateValue { get; set; }

        /// <summary>
        /// Gets or sets max date value.
        /// </summary>
        [DataMember]
        public string MaxDateValue { get; set; }

        /// <summary>
        /// Gets or sets metadata filter.
        /// </summary>
        [DataMember]
        public string MetadataFilter { get; set; }

        /// <summary>
        /// Gets or sets min file size value.
        /// </summary>
        [DataMember]
        public string MinFileSizeValue { get; set; }

        /// <summary>
        /// Gets or sets max file size value.
        /// </summary>
        [DataMember]
        public string MaxFileSizeValue { get; set; }

        /// <summary>
        /// Gets or sets file size metric.
        /// </summary>
        [DataMember]
        public string FileSizeMetric { get; set; }

        /// <summary>
        /// Gets or sets min count value.
        /// </summary>
        [DataMember]
        public string MinCountValue { get; set; }

        /// <summary>
        /// Gets or sets max count value.
        /// </summary>
        [DataMember]
        public string MaxCountValue { get; set; }

        /// <summary>
        /// Gets or sets min size value.
        /// </summary>
        [DataMember]
        public string MinSizeValue { get; set; }

        /// <summary>
        /// Gets or sets max size value.
        /// </summary>
        [DataMember]
        public string MaxSizeValue { get; set; }

        /// <summary>
        /// Gets or sets size metric.
        /// </summary>
        [DataMember]
        public string SizeMetric { get; set; }
    }

    /// <summary>
    /// DTO for the master selection strategy
    /// </summary>
    [DataContract]
    public class MasterSelectionStrategyDto
    {
        /// <summary>
        /// Gets or sets type.
        /// </summary>
        [DataMember]
        public int Type { get; set; }

        /// <summary>
        /// Gets or sets aoi location.
        /// </summary>
        [DataMember]
        public AoiSummaryDto AoiLocation { get; set; }
    }
}
