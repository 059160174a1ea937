namespace CydeTec.Model {
    /// <summary>
    /// Pairs a signature string with the hash computed from it. Both setters are internal, so only
    /// this assembly can fill them.
    /// </summary>
    public class HashIdentifier {
        /// <summary>
        /// The string from which the hash is derived.
        /// </summary>
        public string Signature { get; internal set; }
        
        /// <summary>
        /// The calculated hash.
        /// </summary>
        public byte[] Hash { get; internal set; }
    }
}
