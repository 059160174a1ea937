/*
 * Metadata handler for connectors with no metadata support. IsMetadataSupported always returns
 * false, and every other member throws NotSupportedException.
 */
using System;
using System.Collections.Generic;

namespace CydeTec.ConnectorsFramework
{
    public class UnsupportedMetadataUtils : IMetadataUtils
    {
        /// <summary>
        /// Callers must check this first, since every other member here throws.
        /// </summary>
        public bool IsMetadataSupported(string path = null)
        {
            return false;
        }

        public bool AllFieldsShouldBeMapped(string path)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IMetadataField> GetMetadataFields(string path, bool useFieldCache = true)
        {
            throw new NotSupportedException();
        }

        public IDictionary<BasicMetaDataProperties, IMetadataField> GetBasicMetadataFields(string path)
        {
            throw new NotSupportedException();
        }

        public void AddMetadataField(string path, string fieldName)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<FileMetadataValue> ReadFileMetadata(string path, IEnumerable<string> requiredFields = null, bool mapBasicMetadata = false)
        {
            throw new NotSupportedException();
        }

        public void WriteFileMetadata(string filePath, IMetadataMappingPlan plan)
        {
            throw new NotSupportedException();
        }
    }
}
