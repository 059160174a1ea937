namespace CydeTec.Model.Reporting.ReportingActions
{
    /// <summary>
    /// Object that encapsulates a value to be used in an item
    /// </summary>
    public class FieldValue
    {
        /// <summary>
        /// Public fields rather than properties.
        /// </summary>
        public int Id;
        public string Name;
    }
}
