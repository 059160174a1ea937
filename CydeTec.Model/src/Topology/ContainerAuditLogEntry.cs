using CydeTec.Core;
using Newtonsoft.Json;

namespace CydeTec.Model.Topology {
    /// <summary>
    /// This model is used for container types and is meant to be JSONified.
    /// </summary>
    [JsonObject]
    public class ContainerAuditLogEntry
    {
        /// <summary>
        /// A non-empty path is required. The public setter lets a later assignment skip this check.
        /// </summary>
        public ContainerAuditLogEntry(string path) {
            Guard.ArgumentNullOrEmpty(path, "path");

            Path = path;
        }

        /// <summary>
        /// Gets the path of the container.
        /// </summary>
        [JsonProperty]
        public string Path { get; set; }
   }
}
