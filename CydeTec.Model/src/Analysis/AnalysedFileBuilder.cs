/*
 * Creates AnalysedFile objects through four Build overloads; each runs Guard checks on its
 * arguments before it fills an object initializer. The first overload forwards to the second, so
 * the second holds the logic for files known by path, owner and connector. The third adds file
 * format, metadata, themes and summary sentences. The fourth builds a record keyed by parent
 * container and hash-value ids instead of path and connector. All four set ResourceType to File,
 * and no state is shared between calls.
 */
using CydeTec.ConnectorsFramework;
using CydeTec.Core;
using CydeTec.Model.MetaData;
using CydeTec.Model.Reporting;
using CydeTec.Model.Topology;
using MetadataValue = CydeTec.Model.MetaData.MetadataValue;
using System;
using System.Collections.Generic;

namespace CydeTec.Model.Analysis
{
    public static class AnalysedFileBuilder
    {
        /// <summary>
        /// Forwards with a null metadataValue, so the result has an empty MetadataValues list and
        /// the defaults apply: both match counts 0, duplication status id 0 and duplicate id -1.
        /// </summary>
        public static AnalysedFile Build(int id, Uri path, long size,
            DateTime createdDate, DateTime modifiedDate, DateTime lastAccessedDate,
            string owner, string connectorName)
        {
            return Build(id, path, size, createdDate, modifiedDate, lastAccessedDate, owner, connectorName, null);
        }

        public static AnalysedFile Build(int id, Uri path, long size,
            DateTime createdDate, DateTime modifiedDate, DateTime lastAccessedDate,
            string owner, string connectorName, string metadataValue, int totalMatchCount = 0, int distinctMatchCount = 0, 
            int duplicationStatusId = 0, int duplicateId = -1)
        {
            // The Guard calls run before anything is built, so a rejected argument means no
            // AnalysedFile is produced; owner is not checked and may be null.
            Guard.ArgumentNotGreaterThanZero(id, "id");
            Guard.ArgumentNull(path, "Path");
            Guard.ArgumentNegative(size, "Size");
            Guard.ArgumentNotUtcDate(createdDate, "createdDate");
            Guard.ArgumentNotUtcDate(lastAccessedDate, "lastAccessedDate");
            Guard.ArgumentNotUtcDate(modifiedDate, "modifiedDate");
            Guard.ArgumentNullOrEmpty(connectorName, "connectorName");

            // Hash is HashValueBuilder.Empty because no hash data is passed in. A metadataValue
            // that is not null, empty or whitespace becomes a single MetadataValue with id 0,
            // empty strings for the other text fields, and the two match counts; otherwise the
            // list is empty. duplicationStatusId is cast straight to DuplicationStatus with no
            // range check.
            return new AnalysedFile
            {
                Id = id,
                Path = path,
                Hash = HashValueBuilder.Empty,
                Size = size,
                CreatedDate = createdDate,
                LastModifiedDate = modifiedDate,
                LastAccessedDate = lastAccessedDate,
                Owner = owner,
                Connector = connectorName,
                ResourceType = (int)ResourceType.File,
                MetadataValues = (!string.IsNullOrWhiteSpace(metadataValue) ? 
                    new List<MetadataValue> { new MetadataValue(0, string.Empty, metadataValue, string.Empty, totalMatchCount, distinctMatchCount) } :
                    new List<MetadataValue>()),
                DuplicationStatus = (DuplicationStatus)duplicationStatusId,
                DuplicateId = duplicateId
            };
        }

        /// <summary>
        /// Applies the same argument checks as the second overload; fileFormat and owner are not
        /// checked.
        /// </summary>
        public static AnalysedFile Build(int id, Uri path, long size, DateTime createdDate, DateTime modifiedDate,
            DateTime lastAccessedDate, string owner, string connectorName, string fileFormat,
            IEnumerable<MetadataValue> fileMetadata, IEnumerable<Theme> themes, IEnumerable<SummarySentence> sentences)
        {
            Guard.ArgumentNotGreaterThanZero(id, "id");
            Guard.ArgumentNull(path, "Path");
            Guard.ArgumentNegative(size, "Size");
            Guard.ArgumentNotUtcDate(createdDate, "createdDate");
            Guard.ArgumentNotUtcDate(lastAccessedDate, "lastAccessedDate");
            Guard.ArgumentNotUtcDate(modifiedDate, "modifiedDate");
            Guard.ArgumentNullOrEmpty(connectorName, "connectorName");

            // Null collections are replaced by empty lists, so MetadataValues, Themes and
            // Sentences are never null on the result and can be enumerated without checks.
            return new AnalysedFile
            {
                Id = id,
                Path = path,
                Hash = HashValueBuilder.Empty,
                Size = size,
                CreatedDate = createdDate,
                LastModifiedDate = modifiedDate,
                LastAccessedDate = lastAccessedDate,
                Owner = owner,
                Connector = connectorName,
                ResourceType = (int)ResourceType.File,
                FileFormat = fileFormat,
                MetadataValues = fileMetadata ?? new List<MetadataValue>(),
                Themes = themes ?? new List<Theme>(),
                Sentences = sentences ?? new List<SummarySentence>()
            };
        }

        /// <summary>
        /// Builds from stored identifiers rather than a path: no Path, Owner or Connector is set,
        /// and the parent is referenced only by id.
        /// </summary>
        public static AnalysedFile Build(int id, int parentId, string encodedFilenameWithExtension, string filename, string extension, long size,
            DateTime createdDate, DateTime modifiedDate, DateTime lastAccessedDate, string fileFormat, int? hvid, int? contentHvid,
            short retrievalStatus, short analysisStatus, DuplicationStatus duplicationStatus)
        {
            // extension and fileFormat are not checked; the FileExtension object is created even
            // when extension is null.
            Guard.ArgumentNotGreaterThanZero(id, "id");
            Guard.ArgumentNotGreaterThanZero(parentId, "parentId");
            Guard.ArgumentNull(encodedFilenameWithExtension, "encodedFilenameWithExtension");
            Guard.ArgumentNull(filename, "filename");
            Guard.ArgumentNegative(size, "Size");
            Guard.ArgumentNotUtcDate(createdDate, "createdDate");
            Guard.ArgumentNotUtcDate(lastAccessedDate, "lastAccessedDate");
            Guard.ArgumentNotUtcDate(modifiedDate, "modifiedDate");
            Guard.ArgumentNegative(retrievalStatus, "retrievalStatus");
            Guard.ArgumentNegative(analysisStatus, "analysisStatus");

            // Parent is a Container with only its Id set. Each hash gets a HashValue carrying the
            // given id and a newly allocated 32-byte array when the nullable id has a value, or
            // HashValueBuilder.Empty when it is null. retrievalStatus and analysisStatus are cast
            // from short to their enums after the Guard checks.
            return new AnalysedFile()
            {
                Id = id,
                Parent = new Topology.Container()
                {
                    Id = parentId
                },
                EncodedFilenameWithExtension = encodedFilenameWithExtension,
                Name = filename,
                Extension = new Topology.FileExtension
                {
                    Extension = extension
                },
                Hash = !hvid.HasValue ? HashValueBuilder.Empty : new Topology.HashValue { Id = hvid.Value, Hash = new byte[32] },
                ContentHash = !contentHvid.HasValue ? HashValueBuilder.Empty : new Topology.HashValue { Id = contentHvid.Value, Hash = new byte[32] },
                Size = size,
                CreatedDate = createdDate,
                LastModifiedDate = modifiedDate,
                LastAccessedDate = lastAccessedDate,
                ResourceType = (int)ResourceType.File,
                FileFormat = fileFormat,
                RetrievalStatus = (RetrievalStatus)retrievalStatus,
                AnalysisStatus = (AnalysisStatus)analysisStatus,
                DuplicationStatus = duplicationStatus
            };
        }
    }
}
