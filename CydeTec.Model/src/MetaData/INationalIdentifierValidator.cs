using CydeTec.Model.MetaData.ValueConverters;

namespace CydeTec.Model.MetaData
{
    /// <summary>
    /// Validator for national identifiers, loaded by assembly and class name.
    /// </summary>
    public interface INationalIdentifierValidator
    {
        string AssemblyName { get; }

        string ClassName { get; }

        /// <summary>
        /// The moniker assigned by the validator
        /// </summary>
        /// <remarks>
        /// If it has a valid moniker set, this can be ignored
        /// </remarks>
        string ValidatorMoniker { get; } 

        IExtractionRuleValueConverter RuleValueConverter { get; }
    }
}
