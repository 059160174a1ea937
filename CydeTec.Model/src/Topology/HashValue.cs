namespace CydeTec.Model.Topology
{
    /// <summary>
    /// Defines a hash for a particular resource or topic instance.
    /// </summary>
    public class HashValue
    {
        /// <summary>
        /// Optionally sets the id of the hash value.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// The hash value to set.
        /// </summary>
        public byte[] Hash { get; set; }

        /// <summary>
        /// Two hash values are equal when their Ids match; the hash bytes are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is HashValue && Id == ((HashValue) obj).Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
