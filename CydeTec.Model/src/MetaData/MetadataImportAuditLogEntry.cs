/*
 * JSON-serialized record of a metadata import that holds the originating file name and the
 * metadata text. The constructor passes both through Guard checks, but the public setters do not.
 */
using CydeTec.Core;
using Newtonsoft.Json;

namespace CydeTec.Model.MetaData
{
    [JsonObject]
    public class MetadataImportAuditLogEntry
    {
        public MetadataImportAuditLogEntry(string originalFile, string metadata)
        {
            Guard.ArgumentNullOrEmpty(originalFile, "originalFile");
            Guard.ArgumentNull(metadata, "metadata");
            OriginalFile = originalFile;
            Metadata = metadata;
        }

        [JsonProperty]
        public string OriginalFile { get; set;}

        [JsonProperty]
        public string Metadata { get; set; }
    }
}
