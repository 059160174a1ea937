using System;
using System.Collections.Generic;
using CydeTec.Core;
using CydeTec.Model.Topology;

namespace CydeTec.Model.Reporting.DuplicationReports
{
    /// <summary>
    /// Represents a duplication/resemblance report
    /// </summary>
    public class DuplicationReport
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DuplicationReport"/> class.
        /// </summary>
        public DuplicationReport()
        {
            // Starts with empty collections so readers can enumerate them without null checks.
            Locations = new List<Location>();
            Clusters = new List<Cluster>();
        }
        /// <summary>
        /// Gets or sets the report Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the report name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the creation date of the report
        /// </summary>
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Gets or sets the area of interest Id of the report
        /// </summary>
        public int AreaOfInterestId { get; set; }

        /// <summary>
        /// Gets or sets all the locations included in this report
        /// </summary>
        public IEnumerable<Location> Locations { get; set; }

        /// <summary>
        /// gets the clusters for the duplication report
        /// </summary>
        public IEnumerable<Cluster> Clusters { get; set; }

        /// <summary>
        /// Checks if two duplication reports are equal
        /// </summary>
        /// <param name="obj">an object to compare with the current duplicationreport</param>
        /// <returns>true if they are equals</returns>
        public override bool Equals(Object obj)
        {
            // Report identity is its Id; name, date and contents are ignored.
            return obj is DuplicationReport
                && Id == (obj as DuplicationReport).Id;
        }

        /// <summary>
        /// Gets the hash code of the duplication report
        /// </summary>
        /// <returns>The has code of the duplication report</returns>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }

    /// <summary>
    /// Class that holds the builder methods for the DuplicationReport
    /// </summary>
    public static class DuplicationReportBuilder
    {
        /// <summary>
        /// A method to build a report
        /// </summary>
        /// <param name="id">the id of the report</param>
        /// <param name="name">the name of the report</param>
        /// <param name="creationDate">the creation date of the report</param>
        /// <param name="aoiId">the id of the area of interest for the report</param>
        /// <returns>a build DuplicationReport</returns>
        public static DuplicationReport BuildReport(int id, string name, DateTime creationDate, int aoiId)
        {
            Guard.ArgumentNotGreaterThanZero(id, "id");
            Guard.ArgumentNullOrEmpty(name, "name");
            // Creation dates must be UTC.
            Guard.ArgumentNotUtcDate(creationDate, "creationDate");
            // The area of interest id is not validated here.
            return new DuplicationReport { 
                Id = id, 
                Name = name, 
                CreationDate = creationDate, 
                AreaOfInterestId = aoiId,
                Clusters = new List<Cluster>()
            };
        }

        /// <summary>
        /// Method to build a cluster
        /// </summary>
        /// <param name="id">the id of the cluster</param>
        /// <returns>a cluster object</returns>
        public static Cluster BuildCluster(int id)
        {
            // Cluster ids must be positive; the cluster starts with an empty match group list.
            Guard.ArgumentNotGreaterThanZero(id, "id");
            return new Cluster { Id = id };
        }

        /// <summary>
        /// Method to build a match group
        /// </summary>
        /// <param name="id">the id of the group</param>
        /// <param name="fileSize">the size of the file</param>
        /// <param name="convertedFileSize">the size converted of the file</param>
        /// <param name="promoted">indicates if the item is the master selection or is promoted</param>
        /// <param name="resemblance">the resemblance if apply and present</param>
        /// <param name="summary">the summary of the match</param>
        /// <param name="hashValue">the hashvalue of the match</param>
        /// <returns>a MatchGroup object</returns>
        public static MatchGroup BuildMatchGroup(int id, long fileSize, long convertedFileSize, bool promoted, double resemblance, string summary, HashValue hashValue)
        {
            Guard.ArgumentNotGreaterThanZero(id, "id");
            Guard.ArgumentNegative(fileSize, "fileSize");
            Guard.ArgumentNegative(convertedFileSize, "convertedFileSize");
            // Resemblance and summary are stored without checks; sizes may be zero but not
            // negative.
            Guard.ArgumentNull(hashValue, "hashValue");
            return new MatchGroup
            {
                Id = id,
                FileSize = fileSize,
                ConvertedFileSize = convertedFileSize,
                Promoted = promoted,
                Resemblance = resemblance,
                Summary = summary,
                HashValue = hashValue
            };
        }

        /// <summary>
        /// Method to build a match document
        /// </summary>
        /// <param name="id">the id of the document</param>
        /// <param name="folderPath">the folder where the document is</param>
        /// <param name="fileName">the document name</param>
        /// <param name="extension">the document extension</param>
        /// <param name="creationDate">the creation date of the document</param>
        /// <param name="lastModifiedDate">the last modified date</param>
        /// <param name="matchGroup">the match group this document belongs to</param>
        /// <returns>a MatchDocument object</returns>
        public static MatchDocument BuildMatchDocument(int id, Uri folderPath, string fileName, FileExtension extension, DateTime creationDate, DateTime lastModifiedDate, MatchGroup matchGroup)
        {
            Guard.ArgumentNotGreaterThanZero(id, "id");
            Guard.ArgumentNull(folderPath, "folderPath");
            Guard.ArgumentNullOrEmpty(fileName, "fileName");
            Guard.ArgumentNull(extension, "extension");
            // Both document dates must be UTC.
            Guard.ArgumentNotUtcDate(creationDate, "creationDate");
            Guard.ArgumentNotUtcDate(lastModifiedDate, "lastModifiedDate");
            // The document points to its group but is not added to the group's Documents; callers
            // link the two.
            Guard.ArgumentNull(matchGroup, "matchGroup");
            return new MatchDocument
            {
                Id = id,
                FolderPath = folderPath,
                FileName = fileName,
                FileExtension = extension,
                CreationDate = creationDate,
                LastModifiedDate = lastModifiedDate,
                MatchGroup = matchGroup
            };
        }

        /// <summary>
        /// Method to build a match document to be sent on JSON for a document promotion
        /// </summary>
        /// <param name="id">the id of the document</param>
        /// <param name="matchGroupId">the match group this document belongs to</param>
        /// <returns>a MatchDocument object</returns>
        public static MatchDocument BuildMatchDocument(int id, int matchGroupId)
        {
            Guard.ArgumentNotGreaterThanZero(id, "id");
            Guard.ArgumentNotGreaterThanZero(matchGroupId, "matchGroupId");
            // Only ids are set; this stub group carries no size, hash or documents, and the other
            // fields stay at defaults.
            return new MatchDocument
            {
                Id = id,
                MatchGroup = new MatchGroup() { Id = matchGroupId }
            };
        }
    }


}
