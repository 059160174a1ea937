namespace CydeTec.Model.Topology {
    /// <summary>
    /// This class is introduced to provide identification logic for hashable types having a unique instance in the
    /// system.
    /// </summary>
    public class FileExtension {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the extension.
        /// </summary>
        public string Extension { get; set; }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj) {
            // Equality and the hash code both use Id only, so two instances with the same Id but
            // different extension text are equal.
            return obj is FileExtension && Id == ((FileExtension) obj).Id;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode() {
            return Id.GetHashCode();
        }
    }
}
