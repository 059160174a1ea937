/*
 * Describes one report type: its id and name, what it supports (multi-selection, drilldown,
 * aggregate filters), and display defaults kept as raw strings.
 */
namespace CydeTec.Model.Data.DbModel
{
    /// <summary>
    /// DbSavedViewConfiguration extends this class, so every saved view also carries these fields.
    /// </summary>
    public class DbReportType
    {
        public int TypeId { get; set; }
        public string TypeName { get; set; }
        public string AggregationList { get; set; }
        public bool SupportMultiSelection { get; set; }
        public bool SupportDrilldown { get; set; }
        public bool SupportAggregateFilter { get; set; }
        public string DataTableColumns { get; set; }
        public string SupportedCharts { get; set; }
        public string ColorRange { get; set; }
        public string DefaultOrder { get; set; }
        public string DefaultChart { get; set; }

    }
}
