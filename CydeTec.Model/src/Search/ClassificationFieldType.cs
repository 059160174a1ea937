namespace CydeTec.Model.Search
{
    /// <summary>
    /// Identifies the various types of classification fields and the markup the can generate.
    /// </summary>
    public enum ClassificationFieldType
    {
        /// <summary>
        /// Members have implicit values 0 and 1 in declaration order.
        /// </summary>
        SECURITY,
        AND_SO_ON
    }
}
