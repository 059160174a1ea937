namespace CydeTec.Model.MetaData.ValueConverters
{
    /// <summary>
    /// Gets a validator either by assembly and class name or by subtype.
    /// </summary>
    public interface INationalIdentifierValidatorFactory
    {
        /// <summary>
        /// Provides an instance of the International Identifier Validator that validates the input string
        /// </summary>
        /// <param name="assemblyName"></param>
        /// <param name="className"></param>
        /// <returns></returns>
        INationalIdentifierValidator Get(string assemblyName, string className);

        /// <summary>
        /// Provides an instance of the International Identifier Validator that validates the input string
        /// </summary>
        /// <param name="subType"></param>
        /// <returns></returns>
        INationalIdentifierValidator Get(string subType);
    }
}
