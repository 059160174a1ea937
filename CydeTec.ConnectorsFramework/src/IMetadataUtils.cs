/*
 * Declares the metadata operations a connector offers on paths: finding which fields exist, adding
 * a field, reading a file's values and writing them back by an IMetadataMappingPlan. useFieldCache
 * lets a caller ask GetMetadataFields to bypass cached fields.
 */
using System.Collections.Generic;

namespace CydeTec.ConnectorsFramework
{
    /// <summary>
    /// Reads and writes the metadata of a connector's files.
    /// </summary>
    public interface IMetadataUtils
    {
        bool IsMetadataSupported(string path = null);

        bool AllFieldsShouldBeMapped(string path);

        IEnumerable<IMetadataField> GetMetadataFields(string path, bool useFieldCache = true);

        IDictionary<BasicMetaDataProperties, IMetadataField> GetBasicMetadataFields(string path);

        void AddMetadataField(string path, string fieldName);

        IEnumerable<FileMetadataValue> ReadFileMetadata(string path, IEnumerable<string> requiredFields = null, bool mapBasicMetadata = false);

        void WriteFileMetadata(string filePath, IMetadataMappingPlan plan);
    }
}
