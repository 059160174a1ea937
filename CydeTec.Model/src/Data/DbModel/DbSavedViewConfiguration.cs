/*
 * Stores a saved view configuration on top of its report type fields. It records the field being
 * reported, the master selection strategy and its area of interest, a metadata filter, and min/max
 * bounds for date, file size, count and size. It also sets aggregation, ordering, heat scale and
 * depth.
 */
using System;
using CydeTec.Model.Actions;
using CydeTec.Model.MetaData;
using CydeTec.Model.Reporting;
using CydeTec.Model.Topology;

namespace CydeTec.Model.Data.DbModel
{
    public class DbSavedViewConfiguration : DbReportType
    {
        /// <summary>
        /// DbNullSavedViewConfiguration.Instance marks an unavailable configuration by setting this
        /// and TypeId to int.MaxValue, so compare against it instead of null.
        /// </summary>
        public int ConfigurationId { get; set; }
        public string ConfigurationName { get; set; }
        public int FieldId { get; set; }
        public string FieldName { get; set; }
        public MasterSelectionStrategyType MasterStrategyType { get; set; }
        /// <summary>
        /// MasterStrategyAoiId and MasterStrategyAoiName go with MasterStrategyType.
        /// </summary>
        public int MasterStrategyAoiId { get; set; }
        public string MasterStrategyAoiName { get; set; }
        public string MetadataFilter { get; set; }
        public string DateType { get; set; }
        /// <summary>
        /// Each Min/Max pair bounds one filter. FileSizeMetric goes with the file size pair and
        /// SizeMetric with the size pair.
        /// </summary>
        public DateTime MinDateValue { get; set; }
        public DateTime MaxDateValue { get; set; }
        public double MinFileSizeValue { get; set; }
        public double MaxFileSizeValue { get; set; }
        public long FileSizeMetric { get; set; }
        public int MinCountValue { get; set; }
        public int MaxCountValue { get; set; }
        public double MinSizeValue { get; set; }
        public double MaxSizeValue { get; set; }
        public long SizeMetric { get; set; }
        public string AggregationMode { get; set; }
        public string OrderBy { get; set; }
        public bool IncludeNoValueResults { get; set; }
        public HeatScaleType HeatScaleType { get; set; }
        public int Depth { get; set; }

    }
}
