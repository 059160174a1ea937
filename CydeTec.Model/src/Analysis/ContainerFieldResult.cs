namespace CydeTec.Model.Analysis
{
    /// <summary>
    /// Per-container counts for one field. MatchingFileCount is a subset of TotalFileCount, so 3 of
    /// 10 means three files in the container have the field.
    /// </summary>
    public class ContainerFieldResult
    {
        /// <summary>
        /// The unique identifier for the field definition
        /// </summary>
        public int FieldId { get; set; }

        /// <summary>
        /// The name of the field
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// The total number of files in this container
        /// </summary>
        public int TotalFileCount { get; set; }

        /// <summary>
        /// The total number of files in this container that have this field
        /// </summary>
        public int MatchingFileCount { get; set; }

        /// <summary>
        /// Indicates if the value of this field is appropriate for reporting or not
        /// </summary>
        /// <remarks>
        /// The Sensitivity Score field, for example, should not be returned for 
        /// reporting for analysis as it is pointless information at this level
        /// </remarks>
        public bool IsForReporting { get; set; }
    }
}
