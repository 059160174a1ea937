/*
 * Windows file property identified by its property set GUID and numeric id. Both are serialized
 * together through BraceSerializer instead of using the unique name.
 */
using CydeTec.Core.StringUtils;

namespace CydeTec.Model.MetaData
{
    public class WindowsExtractionRuleProperty: BasicExtractionRuleProperty
    {
        public WindowsExtractionRuleProperty(int id) : base(id)  {  }

        public string PropertySetGuid { get; set; }
        public int PropertyId { get; set; }

        public override string GetUniqueIdentifier()
        {
            return BraceSerializer.Serialize(new object[] { PropertySetGuid, PropertyId });
             
        }
    }
}
