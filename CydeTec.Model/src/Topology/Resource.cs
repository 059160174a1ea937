using System;
using CydeTec.Core;

namespace CydeTec.Model.Topology {
    /// <summary>
    /// This type defines a basic resource for the topology framework.  Resources can represent physical
    /// data sources or containers of other resources.
    /// </summary>
    public abstract class Resource : IComparable, IComparable<Resource>
    {
        internal Resource() { }

        /// <summary>
        /// Gets or sets the resource id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the resource type.
        /// </summary>
        public int ResourceType { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        public Uri Path { get; set; }

        /// <summary>
        /// Gets or sets the parent.
        /// </summary>
        public Resource Parent { get; set; }

        /// <summary>
        /// Gets or sets the size of the resource in bytes.
        /// </summary>
        public virtual long Size { get; set; }

        /// <summary>
        /// Gets or sets the connector associated with the resource.
        /// </summary>
        public virtual string Connector { get; set; }

        /// <summary>
        /// Gets or sets the status of resource retrieval.
        /// </summary>
        public RetrievalStatus RetrievalStatus { get; set; }

        /// <summary>
        /// Gets or sets the owner of the resource.
        /// </summary>
        public string Owner { get; set; }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj) {
            // Non-Resource objects and null are filtered out before the typed comparison.
            var resource = obj as Resource;
            return resource != null && Equals(resource);
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object" />, is equal to this instance.
        /// </summary>
        /// <param name="other">Another <see cref="Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(Resource other) {
            // Throws if other is null. Only Id is compared, so resources of different subtypes
            // that share an Id are equal.
            return Id == other.Id;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode() {
            // The hash code matches Equals by using Id only.
            return Id.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString() {
            return string.Format("Id: {0}; Name: {1}; Path: {2}; Size: {3}",
                            Id, Name, Path, Size);
        }

        /// <summary>
        /// Compares the resource and it's related resources to another resource.
        /// </summary>
        /// <param name="obj">Another <see cref="Object"/> to compare with this instance.</param>
        /// <returns>
        /// Result of comparison, via IComparable.CompareTo(Object).
        /// </returns>
        public int CompareTo(object obj) {
            // Any non-Resource argument, null included, throws, where most IComparable
            // implementations treat null as smaller.
            if (obj is Resource)
                return CompareTo(obj as Resource);
            else {
                throw new ArgumentException("obj");
            }
        }

        /// <summary>
        /// Compares the resource and it's related resources with another resource. This UI-related method is used in the sorting of columns.
        /// </summary>
        /// <param name="other">Another <see cref="Resource"/> to compare with this instance.</param>
        /// <returns>
        /// Result of comparison, via IComparable&lt;Resource&gt;.CompareTo(Resource).
        /// </returns>
        public int CompareTo(Resource other) {

            // Ordering is by Name, with culture-sensitive comparison, while equality is by Id, so
            // equal resources need not sort together. This throws if this instance's Name is null.
            return Name.CompareTo(other.Name);

        }
    }
}
