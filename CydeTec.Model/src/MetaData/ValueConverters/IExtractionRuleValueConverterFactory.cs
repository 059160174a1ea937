namespace CydeTec.Model.MetaData.ValueConverters
{
    /// <summary>
    /// IRuleValueConverterFactory
    /// - used to find value converter based on the data or the type provided
    /// </summary>
    public interface IExtractionRuleValueConverterFactory
    {
        /// <summary>
        /// Provides an IRuleValueConverter for the specified rule.
        /// </summary>
        /// <param name="rule"></param>
        /// <returns></returns>
        /// <remarks>
        /// Useful for similar needs - getting a single converter instance, based on specific types of rules, and reusing it
        /// </remarks>
        IExtractionRuleValueConverter Get(ExtractionRule rule);

        /// <summary>
        /// Generates a Value Converter for the Rule Data Type
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns></returns>
        IExtractionRuleValueConverter Get(RuleDataType dataType);
    }
}
