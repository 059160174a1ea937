using System.Linq;
using CydeTec.Core;
using CydeTec.Model.Data.DbModel;
using CydeTec.Model.Data.Reporting;
using CydeTec.Model.Reporting.Dto;

namespace CydeTec.Model.Reporting
{
    /// <summary>
    /// non database representation of a report type
    /// </summary>
    public class ReportType
    {
        internal ReportType()
        {
        }

        /// <summary>
        /// Gets or sets id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets aggregations
        /// </summary>
        public string[] Aggregations { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether support multi selection.
        /// </summary>
        public bool SupportMultiSelection { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether support drilldown.
        /// </summary>
        public bool SupportDrilldown { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether support aggregate filter.
        /// </summary>
        public bool SupportAggregateFilter { get; set; }

        /// <summary>
        /// Gets or sets data table columns.
        /// </summary>
        public string[] DataTableColumns { get; set; }

        /// <summary>
        /// Gets or sets supported charts.
        /// </summary>
        public string[] SupportedCharts { get; set; }

        /// <summary>
        /// Gets or sets color range.
        /// </summary>
        public string[] ColorRange { get; set; }

        /// <summary>
        /// Gets or sets default order.
        /// </summary>
        public string DefaultOrder { get; set; }

        /// <summary>
        /// Gets or sets default chart.
        /// </summary>
        public string DefaultChart { get; set; }

        /// <summary>
        /// gets the data type
        /// </summary>
        public ReportDataType DataType
        {
            get
            {
                // Relies on report type ids matching the ReportDataType enum values; an id with no
                // matching member still casts without error.
                return (ReportDataType)Id;
            }
        }

        /// <summary>
        /// Creates an instance of reporting by type
        /// </summary>
        /// <param name="db">a metadata  value from the database</param>
        /// <returns>an instance of the report type</returns>
        public static ReportType Create(DbReportType db)
        {
            Guard.ArgumentNotGreaterThanZero(db.TypeId, "TypeId");
            Guard.ArgumentNullOrEmpty(db.TypeName, "TypeName");
            // A record with all optional descriptors null is treated as a bare type and gets the
            // defaults from the id/name factory.
            if (db.AggregationList == null
                && db.DataTableColumns == null
                && db.SupportedCharts == null
                && db.ColorRange == null
                && db.DefaultOrder == null)
            {
                return Create(db.TypeId, db.TypeName);
            }

            // Once any descriptor is present, all five must be present and non-empty, so a partial
            // record throws rather than building half a type.
            Guard.ArgumentNullOrEmpty(db.AggregationList, "aggregationList");
            Guard.ArgumentNullOrEmpty(db.DataTableColumns, "dataTableColumns");
            Guard.ArgumentNullOrEmpty(db.SupportedCharts, "supportedCharts");
            Guard.ArgumentNullOrEmpty(db.ColorRange, "colorRange");
            Guard.ArgumentNullOrEmpty(db.DefaultOrder, "defaultOrder");

            var type = new ReportType();
            type.Id = db.TypeId;
            type.Name = db.TypeName;
            // Comma-separated lists are split as-is; spaces around commas stay in the items.
            // Example: "a,b" gives two items.
            type.Aggregations = db.AggregationList.Split(',');
            type.SupportMultiSelection = db.SupportMultiSelection;
            type.SupportDrilldown = db.SupportDrilldown;
            type.SupportAggregateFilter = db.SupportAggregateFilter;
            type.DataTableColumns = db.DataTableColumns.Split(',');
            // The null branches here cannot be taken, since the guards above already rejected
            // null.
            type.SupportedCharts = db.SupportedCharts != null ? db.SupportedCharts.Split(',') : new string[0];
            type.ColorRange = db.ColorRange != null ? db.ColorRange.Split(',') : new string[0];
            type.DefaultOrder = db.DefaultOrder;
            // DefaultChart is not validated and may be null.
            type.DefaultChart = db.DefaultChart;

            return type;
        }

        /// <summary>
        /// Creates the specified id.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <returns>
        /// The <see cref="ReportType"/>.
        /// </returns>
        public static ReportType Create(int id, string name)
        {
            Guard.ArgumentNotGreaterThanZero(id, "id");
            Guard.ArgumentNullOrEmpty(name, "name");
            // The bare type turns on multi-selection and aggregate filtering, leaving drilldown
            // off and the arrays null.
            return new ReportType
            {
                Id = id,
                Name = name,
                SupportAggregateFilter = true,
                SupportMultiSelection = true
            };
        }

        /// <summary>
        /// Creates the specified dto.
        /// </summary>
        /// <param name="dto">
        /// The dto.
        /// </param>
        /// <returns>
        /// The <see cref="ReportType"/>.
        /// </returns>
        public static ReportType Create(ReportTypeDto dto)
        {
            Guard.NotNull(() => dto, dto);
            // The DTO name is not validated, unlike the other factories.
            Guard.ArgumentNotGreaterThanZero(dto.Id, "id");
            return new ReportType
            {
                Id = dto.Id,
                Name = dto.Name,
                Aggregations = dto.Aggregations,
                SupportMultiSelection = dto.SupportMultiSelection,
                SupportDrilldown = dto.SupportDrilldown,
                SupportAggregateFilter = dto.SupportAggregateFilter,
                DataTableColumns = dto.DataTableColumns == null ? new string[] { } : dto.DataTableColumns,
                SupportedCharts = dto.SupportedCharts == null ? new string[] { } : dto.SupportedCharts.ToArray(),
                ColorRange = dto.ColorRange == null ? new string[] { } : dto.ColorRange.ToArray(),
                DefaultOrder = dto.DefaultOrder,
                DefaultChart = dto.DefaultChart,
            };
        }
    }
}
