/*
 * Property for email file rules whose identifier is its unique name, which is the same result as
 * the base class.
 */
namespace CydeTec.Model.MetaData
{
    public class EmailFileExtractionRuleProperty : BasicExtractionRuleProperty
    {
        public EmailFileExtractionRuleProperty(int id) : base(id) { }

        public override string GetUniqueIdentifier()
        {
            return UniqueName;
        }
    }
}
