using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CydeTec.Model.Reporting.Dto
{
    /// <summary>
    /// the report type DTO used to transfer requests
    /// </summary>
    [DataContract]
    public class ReportTypeDto
    {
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
        /// Gets or sets aggregations.
        /// </summary>
        [DataMember]
        public string[] Aggregations { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether support multi selection.
        /// </summary>
        [DataMember]
        public bool SupportMultiSelection { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether support drilldown.
        /// </summary>
        [DataMember]
        public bool SupportDrilldown { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether support aggregate filter.
        /// </summary>
        [DataMember]
        public bool SupportAggregateFilter { get; set; }

        /// <summary>
        /// Gets or sets data table columns.
        /// </summary>
        [DataMember]
        public string[] DataTableColumns { get; set; }

        /// <summary>
        /// Gets or sets supported charts.
        /// </summary>
        [DataMember]
        public IEnumerable<string> SupportedCharts { get; set; }

        /// <summary>
        /// Gets or sets color range.
        /// </summary>
        [DataMember]
        public IEnumerable<string> ColorRange { get; set; }

        /// <summary>
        /// Gets or sets default order.
        /// </summary>
        [DataMember]
        public string DefaultOrder { get; set; }

        /// <summary>
        /// Gets or sets default chart.
        /// </summary>
        [DataMember]
        public string DefaultChart { get; set; }
    }
}
