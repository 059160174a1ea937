/*
 * Placeholder validator whose moniker reports a missing assembly. Its assembly name, class name
 * and converter have no setters or initializers, so they stay null.
 */
using CydeTec.Model.MetaData.ValueConverters;

namespace CydeTec.Model.MetaData
{
    public class NotFoundNationalIdentifierValidator : INationalIdentifierValidator
    {
        public string AssemblyName { get; }
        public string ClassName { get; }

        public string ValidatorMoniker
        {
            get { return "Missing National Identifier Assembly"; }
        }


        public IExtractionRuleValueConverter RuleValueConverter { get; }
    }
}
