namespace CydeTec.Model.Search
{
    /// <summary>
    /// A class that encapsulates the query against a field.
    /// </summary>
    /// <remarks>
    /// The term classification is a legacy term.  This should be better named or abstracted 
    /// or whatever... think you get the idea though mmmmkay!
    /// </remarks>
    public class ClassificationFieldQuery
    {
        /// <summary>
        /// Gets the query that can be executed to query a field for values.
        /// </summary>
        public string Query { get; private set; }

        /// <summary>
        /// Gets the field type being queried for.
        /// </summary>
        public ClassificationFieldType FieldType { get; private set; }

        /// <summary>
        /// With the parameterless constructor, Query stays null and FieldType keeps its default.
        /// </summary>
        public ClassificationFieldQuery()
        { }

        public ClassificationFieldQuery(string query, ClassificationFieldType fieldType)
        {
            Query = query;
            FieldType = fieldType;
        }
        
    }
}
