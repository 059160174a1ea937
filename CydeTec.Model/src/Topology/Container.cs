using System;
using System.Collections.Generic;
using System.Linq;
using CydeTec.ConnectorsFramework;
using CydeTec.Core;
using CydeTec.Model.Indexing;
using CydeTec.Model.StorageTiering;

namespace CydeTec.Model.Topology {
    /// <summary>
    /// Defines how a parent container is defined in the framework.  This type is used to define container-like
    /// objects in the framework (file system folders, email server locations, database instances, etc).
    /// </summary>
    public class Container : Resource {
        /// <summary>
        /// Child resources are keyed by resource id.
        /// </summary>
        private readonly IDictionary<int, Resource> _resources;

        /// <summary>
        /// Creates a new instance of the <see cref="Container"/> class.
        /// </summary>
        internal Container() {
            // The dictionary is created here and never replaced, so the null check in Containers
            // never succeeds.
            _resources = new Dictionary<int, Resource>();
        }

        /// <summary>
        /// Optionally gets or sets the agent id that retrieved the container.
        /// </summary>
        public int? RemoteAgentId { get; set; }

        public bool IsHidden { get; set; }

        public int NumberOfContainers { get; set; }
        public int NumberOfFiles { get; set; }
        public int NumberOfCalcFieldMatchingFiles { get; set; }
        public int NumberOfLocalFiles { get; set; }
        public int NumberOfLocalCalcFieldMatchingFiles { get; set; }

        /// <summary>
        /// Gets the resources stored within the container.
        /// </summary>
        public IDictionary<int, Resource> Resources {
            get { return _resources; }
        }

        /// <summary>
        /// Gets all child containers of the this container; otherwise, returns null if there are no child containers.
        /// </summary>
        public IDictionary<int, Container> Containers {
            // A new dictionary is built on every read, so adding to it does not change the
            // container.
            get {
                // ToDictionary throws if two child containers share an Id.
                return _resources == null
                    ? null
                    : _resources.Values.OfType<Container>().ToDictionary(
                        resource => resource.Id,
                        resource => resource);
            }
        }

        /// <summary>
        /// Gets the total size of all of the child resources.  If the size is otherwise set it is returned as
        /// it was provided.
        /// </summary>
        public override long Size {
            get {
                // A Size of 0 means not set, so the sum of the children is used; an empty
                // container gives 0.
                if (base.Size == 0)
                    return CalculateSize();

                return base.Size;
            }
        }


        /// <summary>
        /// Gets or sets the credential id.
        /// </summary>
        public int? CredentialId { get; set; }

        /// <summary>
        /// Gets or sets the credential alias.
        /// </summary>
        public string CredentialAlias { get; set; }

        /// <summary>
        /// Gets or sets the inherited credential alias.
        /// </summary>
        public string InheritedCredentialAlias { get; set; }

        /// <summary>
        /// Gets or sets the storage tier.
        /// </summary>
        public StorageTier StorageTier { get; set; }

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        public Index Index { get; set; }

        /// <summary>
        /// Gets whether or not the location has child containers
        /// </summary>
        public bool HasChildContainers { get; set; }

        /// <summary>
        /// Returns whether a Reset Data Retrieval Status can be performed on the container.
        /// </summary>
        public bool IsResetStatusAllowed() {
            // Depends on the enum's ordering: every status at or after HasMetadata allows a reset.
            return RetrievalStatus >= RetrievalStatus.HasMetadata;
        }

        /// <summary>
        /// Calculates the total size of all child resources at the time of retrieval.
        /// </summary>
        private long CalculateSize() {
            // Recursive: each child container in turn adds up its own children when its own size
            // is 0.
            return _resources.Values.Sum(resource => resource.Size);
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString() {
            // The count shown for resources excludes child containers. For example, 5 children of
            // which 2 are containers gives "Containers: 2; Resources: 3".
            var containers = Containers.Count();
            var resources = _resources.Count;
            // ResourceType is stored as an int and cast here only so the enum name is shown.
            return string.Format("{0}; Type: {1}; Containers: {2}; Resources: {3}", base.ToString(), (ResourceType) ResourceType, containers, (resources - containers));
        }
    }
}
