/*
 * Base class for national identifier validators. Subclasses supply the moniker and value
 * converter, while the assembly and class names come from the runtime type and so name the
 * concrete subclass.
 */
using CydeTec.Model.MetaData.ValueConverters;

namespace CydeTec.Model.MetaData
{
    public abstract class NationalIdentifierValidator : INationalIdentifierValidator
    {
        public abstract string ValidatorMoniker { get; }
        public abstract IExtractionRuleValueConverter RuleValueConverter { get; }

        public string AssemblyName {
            get { return GetType().Assembly.GetName().Name; }
        }

        public string ClassName
        {
            get { return GetType().FullName; }
        }

    }
}
