using CydeTec.Model.Configuration;
using CydeTec.Model.Topology;

namespace CydeTec.Model.Data.DbModel
{
    /// <summary>
    /// Each field may have separate value and storage extraction rules, and proximity limits before
    /// and after a match.
    /// </summary>
    public class DbFieldDefinition
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string ConfigString { get; set; }

        public string FieldType { get; set; }

        public bool IsForClassification { get; set; }

        public bool IsForOlapReporting { get; set; }

        public bool IsForMarkup { get; set; }

        public bool IsMandatory { get; set; }
        
        public bool IsForManagementReporting { get; set; }

        public bool IsRuleDataTypeEnforced { get; set; }

        public DbExtractionRule ValueRule { get; set; }
        
        public DbExtractionRule StorageRule { get; set; }

        public int BeforeProximity { get; set; }

        public int AfterProximity { get; set; }
    }
}
