namespace CydeTec.Model
{
    /// <summary>
    /// Enum that represents the data type for an IMetadataMappingRule
    /// </summary>
    public enum DataType
    {
        /// <summary>
        /// Uninitialized value
        /// </summary>
        Uninitialized = 0,
        /// <summary>
        /// String value
        /// </summary>
        String = 1,
        /// <summary>
        /// Memo value
        /// </summary>
        Memo = 2,
        /// <summary>
        /// Integer value
        /// </summary>
        Integer = 3,
        /// <summary>
        /// Decimal value
        /// </summary>
        Decimal = 4,
        /// <summary>
        /// Boolean value
        /// </summary>
        Boolean = 5,
        /// <summary>
        /// DateTime value
        /// </summary>
        DateTime = 6,
        /// <summary>
        /// NetworkLocation value
        /// </summary>
        NetworkLocation = 7,
        /// <summary>
        /// Enum value
        /// </summary>
        Enum = 8
    }
}
