/*
 * Lists the built-in search terms. A Description attribute maps each one to a lowercase,
 * underscore-separated term name such as full_path or file_size. Terms not in this list come from
 * classifications instead.
 */
using System.ComponentModel;

namespace CydeTec.Model.Search
{
    /// <summary>
    /// Defines the list of terms that can be used in our searches. Anything that is not part of 
    /// this list, needs to be defined through classifications.
    /// </summary>
    public enum DefaultSearchTermName
    {
        /// <summary>
        /// Because numbering starts at 1, the terms run from 1 to 23 in declaration order, so
        /// AgeByAccessed is 23. No member has the default value 0.
        /// </summary>
        [Description("id")]
        Id = 1,
    
        [Description("path")]
        Path,

        [Description("full_path")]
        FullPath,

        [Description("folder_depth")]
        FolderDepth,
      
        [Description("sentences")]
        Sentences,
      
        [Description("themes")]
        Themes,

        [Description("summary")]
        Summary,

        [Description("folders")]
        Folders,

        [Description("filename")]
        FileName,

        [Description("extension")]
        Extension,

        [Description("owner")]
        Owner,

        [Description("file_format")]
        FileFormat,

        [Description("created_date")]
        CreatedDate,

        [Description("modified_date")]
        ModifiedDate,

        [Description("accessed_date")]
        AccessedDate,

        [Description("connector")]
        Connector,

        [Description("retrieval_status")]
        RetrievalStatus,

        [Description("thematic_status")]
        ThematicStatus,

        [Description("path_length")]
        PathLength,

        [Description("file_size")]
        FileSize,

        /// <summary>
        /// The three age terms follow the same created, modified and accessed order as the three
        /// date terms above them.
        /// </summary>
        [Description("age_by_created")]
        AgeByCreated,

        [Description("age_by_modified")]
        AgeByModified,

        [Description("age_by_accessed")]
        AgeByAccessed
    }
}
