namespace CydeTec.Model.Analysis
{
    using System;
    using Core;
    /// <summary>
    /// A reporting row for one folder, with totals and matches measured under a criteria.
    /// </summary>
    public class AggregatedContainer
    {

        /// <summary>
        /// The parent id
        /// </summary>        
        public int ParentId { get; set; }
        
        /// <summary>
        /// the id of the Folder
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Path to the folder (whole or part)
        /// </summary>
        public Uri Path { get; set; }

        /// <summary>
        /// the name of the folder
        /// </summary>
        public string FolderName { get; set; }

        /// <summary>
        /// the name of the associated connector
        /// </summary>
        public string ConnectorName { get; set; }

        /// <summary>
        /// the number of folders contained - subject to criteria
        /// </summary>
        public int TotalFolders { get; set; }

        /// <summary>
        /// the number of files contained - subject to criteria
        /// </summary>
        public int TotalFiles { get; set; }

        /// <summary>
        /// the number of files matching the criteria
        /// </summary>
        public int MatchedFiles { get; set; }

        /// <summary>
        /// the total size in bytes contained - subject to criteria
        /// </summary>
        public long TotalSize { get; set; }

        /// <summary>
        /// the total size in bytes matching the criteria
        /// </summary>
        public long MatchedSize { get; set; }

        /// <summary>
        /// MatchedFiles as a percentage of TotalFiles
        /// </summary>
        public int MatchedPercentageFiles { get; set; }

        /// <summary>
        /// MatchedSize as a percentage of TotalSize
        /// </summary>
        public int MatchedPercentageSize { get; set; }

        /// <summary>
        /// The folder owner
        /// This is implemented as a string to avoid bringing through
        /// an entire security object for reporting purposes
        /// </summary>
        public string Owner { get; set; }
        /// <summary>
        /// Internal; instances come from AggregatedContainerBuilder.
        /// </summary>
        internal AggregatedContainer()
        {
        }
        
    }
}
