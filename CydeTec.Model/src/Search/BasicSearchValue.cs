namespace CydeTec.Model.Search
{
    /// <summary>
    /// Count is the number of files that hold the value.
    /// </summary>
    public class BasicSearchValue : SearchValue
    {
        /// <summary>
        /// The count of the number of times this term appears in the current search 
        /// </summary>
        /// <remarks>
        /// This would be considered to be the # of "files"
        /// </remarks>
        public int Count { get; set; }
    }
}
