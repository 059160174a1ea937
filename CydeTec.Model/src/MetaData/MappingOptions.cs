/*
 * Options for one mapping that say how missing fields, missing or invalid values and updates to
 * existing data are handled, plus default and constant values. The constructor sets both failure
 * actions to Fail, and the update action keeps its enum's zero value.
 */
namespace CydeTec.Model.MetaData
{
    public class MappingOptions
    {
        internal MappingOptions()
        {
            IfFieldMissing = IfFieldMissing.Fail;
            IfValueMissingOrInvalid = IfValueMissingOrInvalid.Fail;
        }
        public IfFieldMissing IfFieldMissing { get; set; }
        public IfValueMissingOrInvalid IfValueMissingOrInvalid { get; set; }
        public string DefaultValue { get; set; }
        public string ConstantValue { get; set; }
        public IfUpdatingExistingData IfUpdatingExistingData { get; set; }
        
    }
}
