/*
 * Plain record that pairs a field name with index configuration, report context, mapping set,
 * saved view and use strings.
 */
namespace CydeTec.Model.MetaData
{
    public class FieldUsageData
    {
        public string Field { get; set; }
        public string IndexConfiguration { get; set; }
        public string ReportContext { get; set; }
        public string MappingSet { get; set; }
        public string SavedView { get; set; }
        public string Use { get; set; }
    }
}
