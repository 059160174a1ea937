/*
 * Property for exchange rules whose identifier is its unique name, which is the same result as the
 * base class.
 */
namespace CydeTec.Model.MetaData
{
    public class ExchangeExtractionRuleProperty : BasicExtractionRuleProperty
    {
        public ExchangeExtractionRuleProperty(int id) : base(id) { }

        public override string GetUniqueIdentifier()
        {
            return UniqueName;
        }
    }
}
