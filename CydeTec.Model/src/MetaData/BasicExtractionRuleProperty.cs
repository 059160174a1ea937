/*
 * Base extraction rule property that carries an id, a group, and unique and display names, and
 * identifies itself by its unique name unless a subclass overrides GetUniqueIdentifier.
 */
using CydeTec.Core;

namespace CydeTec.Model.MetaData
{
    public class BasicExtractionRuleProperty : IExtractionRuleProperty
    {
        public BasicExtractionRuleProperty(int id)
        {
            // The guard runs only here. The public Id setter can change the value later without
            // any check.
            Guard.ArgumentNotGreaterThanZero(id, "id");

            Id = id;
        }

        public int Id { get; set; }
        public ExtractionRulePropertyGroup PropertyGroup { get; set; }
        public string UniqueName { get; set; }

        public string DisplayName { get; set; }

        public virtual string GetUniqueIdentifier()
        {
            return UniqueName;
        }

    }
}
