namespace CydeTec.Model.MetaData.ValueConverters
{
    /// <summary>
    /// IRuleValueConverter
    /// - used by the rule for normalizing and validating the value
    /// </summary>
    /// <remarks>
    /// These interfaces must not hit the database, everything required must be loaded during the construction process
    /// </remarks>
    public interface IExtractionRuleValueConverter
    {
        /// <summary>
        /// Implementations must not hit the database, as the interface remarks require.
        /// </summary>
        RuleDataType DataType { get; }

        bool IsValid(string rawValue);
        string Normalize(string rawValue);
    }
}
