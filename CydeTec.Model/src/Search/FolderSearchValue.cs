namespace CydeTec.Model.Search
{
    /// <summary>
    /// Files and Folders are the subsets of TotalFiles and TotalFolders that hold the value.
    /// </summary>
    public class FolderSearchValue : SearchValue
    {
        /// <summary>
        /// Gets and sets the total number of files.
        /// </summary>
        public int TotalFiles { get; set; }

        /// <summary>
        /// Gets and sets the total number of folders.
        /// </summary>
        public int TotalFolders { get; set; }

        /// <summary>
        /// Gets and sets the total number of files containing the value.
        /// </summary>
        public int Files { get; set; }

        /// <summary>
        /// Gets and sets the total number of folders that directly contain files that
        /// contain the value.
        /// </summary>
        public int Folders { get; set; }
    }
}
