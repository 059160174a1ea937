using System;

namespace CydeTec.Model.Topology {
    /// <summary>
    /// Defines how an individual file is stored in the framework.  Populated files will also include any of
    /// associated metadata.
    /// </summary>
    public class File : Resource {
        /// <summary>
        /// The internal constructor keeps File creation inside this assembly.
        /// </summary>
        internal File() { }

        /// <summary>
        /// Gets or sets the extension.
        /// </summary>
        public FileExtension Extension { get; set; }

        /// <summary>
        /// Gets or sets the created date.
        /// </summary>
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// Gets or sets the last accessed date.
        /// </summary>
        public DateTime LastAccessedDate { get; set; }

        /// <summary>
        /// Gets or sets the last modified date.
        /// </summary>
        public DateTime LastModifiedDate { get; set; }
    }
}
