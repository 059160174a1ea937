/*
 * Static factory for File and Container topology objects. Most overloads guard their arguments and
 * fill an object initializer; the shorter ones pass -1 as the id and forward to a fuller overload.
 * The skim entry point turns entered start locations into root containers. It trims, validates and
 * normalizes each one through connector.PathUtils, gathers duplicates and malformed entries, and
 * throws ANLocationException for them. When asked, it also throws for locations nested inside one
 * another, as found by IdentifyOverlappingPaths. GetHash folds a list of location strings into one
 * int.
 */
using CydeTec.Core;
using CydeTec.ConnectorsFramework;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CydeTec.Model.Topology
{
    public static class ResourceBuilder
    {
        /// <summary>
        /// Forwards to the next overload with -1 as the id.
        /// </summary>
        public static File Build(string name, string path, long size, Resource parent, int resourceType)
        {
            return Build(-1, name, path, size, parent, resourceType);
        }

        /// <summary>
        /// name and path must be non-empty, size must not be negative, and parent must not be null.
        /// path must parse as an absolute URI, or new Uri throws. Connector is copied from the
        /// parent.
        /// </summary>
        public static File Build(int id, string name, string path, long size, Resource parent, int resourceType)
        {
            Guard.ArgumentNullOrEmpty(name, "Name");
            Guard.ArgumentNullOrEmpty(path, "Path");
            Guard.ArgumentNegative(size, "Size");
            Guard.ArgumentNull(parent, "Parent");

            return new File()
            {
                Id = id,
                Name = name,
                ResourceType = resourceType,
                Path = new Uri(path),
                Size = size,
                Parent = parent,
                Connector = parent?.Connector
            };
        }

        /// <summary>
        /// All three dates must pass the UTC guard. Name and extension are cut from the path string
        /// by UncPathUtilities, and ResourceType is fixed to File.
        /// </summary>
        public static File Build(string path, long size, DateTime creationDate, DateTime lastAccessedDate,
            DateTime lastModifiedDate, Container parent)
        {
            Guard.ArgumentNullOrEmpty(path, "path");
            Guard.ArgumentNegative(size, "Size");
            Guard.ArgumentNotUtcDate(creationDate, "creationDate");
            Guard.ArgumentNotUtcDate(lastAccessedDate, "lastAccessedDate");
            Guard.ArgumentNotUtcDate(lastModifiedDate, "lastModifiedDate");
            Guard.ArgumentNull(parent, "parent");

            var name = UncPathUtilities.GetFileName(path);
            var extension = UncPathUtilities.GetExtension(path);

            return new File()
            {
                Name = name,
                Path = new Uri(path),
                Extension = new FileExtension() {Extension = extension},
                Size = size,
                CreatedDate = creationDate,
                LastAccessedDate = lastAccessedDate,
                LastModifiedDate = lastModifiedDate,
                ResourceType = (int)ResourceType.File,
                Parent = parent,
                Connector = parent?.Connector
            };
        }

        /// <summary>
        /// Sets only Id; every other property keeps Container's defaults.
        /// </summary>
        public static Container Build(int id)
        {
            return new Container() {Id = id};
        }

        /// <summary>
        /// The name comes from the connector's path utilities. Size and all three counts start at
        /// zero, and connector.Name is stored as the connector string.
        /// </summary>
        public static Container Build(
            Uri path,
            Resource parent,
            int retrievalStatus,
            IConnector connector,
            int resourceType,
            int? credentialId = null)
        {
            var name = connector.PathUtils.GetFileName(path);

            return Build(-1, name, path, 0L, parent, false, 0, 0, 0, retrievalStatus, connector.Name, resourceType, credentialId: credentialId);
        }

        /// <summary>
        /// Forwards to the full overload with -1 as the id and every optional argument left at its
        /// default.
        /// </summary>
        public static Container Build(string name, Uri path, long size, Resource parent, bool isHidden, int numContainers,
            int numTotalFiles, int numLocalFiles, int retrievalStatus, string connector, int resourceType)
        {
            return Build(-1, name, path, size, parent, isHidden, numContainers, numTotalFiles, numLocalFiles, retrievalStatus,
                connector, resourceType);
        }

        /// <summary>
        /// parent is not guarded, so a root container may have a null Parent.
        /// directlyMatchesCalcField is stored as given, -1 unless supplied.
        /// </summary>
        public static Container Build(int id, string name, Uri path, long size,
              Resource parent, bool isHidden, int numContainers, int numTotalFiles, int numLocalFiles,
              int retrievalStatus, string connector, int resourceType, int? remoteAgentId = null,
              int? credentialId = null, string credentialAlias = null, string inheritedCredentialAlias = null,
              StorageTiering.StorageTier storageTier = null, Indexing.Index index = null, int directlyMatchesCalcField = -1)
        {
            Guard.ArgumentNullOrEmpty(name, "name");
            Guard.ArgumentNull(path, "path");
            Guard.ArgumentNegative(size, "size");
            Guard.ArgumentNegative(numContainers, "numContainers");
            Guard.ArgumentNegative(numTotalFiles, "numTotalFiles");
            Guard.ArgumentNegative(numLocalFiles, "numLocalFiles");

            // retrievalStatus is cast straight to RetrievalStatus. A C# enum cast accepts any int
            // value.
            return new Container()
            {
                Id = id,
                RemoteAgentId = remoteAgentId,
                Name = name,
                Path = path,
                Size = size,
                Parent = parent,
                ResourceType = resourceType,
                IsHidden = isHidden,
                NumberOfContainers = numContainers,
                NumberOfFiles = numTotalFiles,
                NumberOfLocalFiles = numLocalFiles,
                RetrievalStatus = (RetrievalStatus) retrievalStatus,
                Connector = connector,
                CredentialAlias = credentialAlias,
                CredentialId = credentialId,
                InheritedCredentialAlias = inheritedCredentialAlias,
                StorageTier = storageTier,
                Index = index,
                NumberOfLocalCalcFieldMatchingFiles = directlyMatchesCalcField
            };
        }

        /// <summary>
        /// Forwards with -1 as the id, keeping the resources collection.
        /// </summary>
        public static Container Build(string name, Uri path, long size,
              Resource parent, bool isHidden, int numContainers, int numTotalFiles, int numLocalFiles,
              int retrievalStatus, ICollection<Resource> resources, string connector, int resourceType)
        {
            return Build(-1, name, path, size, parent, isHidden, numContainers, numTotalFiles, numLocalFiles, retrievalStatus,
                resources, connector, resourceType);
        }

        /// <summary>
        /// Same guards as the full overload, plus resources must not be null. Storage tier, index
        /// and credentials stay unset.
        /// </summary>
        public static Container Build(int id, string name, Uri path, long size,
              Resource parent, bool isHidden, int numContainers, int numTotalFiles, int numLocalFiles,
              int retrievalStatus, ICollection<Resource> resources, string connector, int resourceType)
        {
            Guard.ArgumentNullOrEmpty(name, "name");
            Guard.ArgumentNull(path, "path");
            Guard.ArgumentNegative(size, "size");
            Guard.ArgumentNegative(numContainers, "numContainers");
            Guard.ArgumentNegative(numTotalFiles, "numTotalFiles");
            Guard.ArgumentNegative(numLocalFiles, "numLocalFiles");
            Guard.ArgumentNull(resources, "resources");

            var newContainer = new Container()
            {
                Id = id,
                Name = name,
                Path = path,
                Size = size,
                Parent = parent,
                ResourceType = resourceType,
                IsHidden = isHidden,
                NumberOfContainers = numContainers,
                NumberOfFiles = numTotalFiles,
                NumberOfLocalFiles = numLocalFiles,
                RetrievalStatus = (RetrievalStatus) retrievalStatus,
                Connector = connector,
            };

            // Each resource is keyed by its Id in the container's Resources, which this method
            // does not create. How duplicate Ids behave depends on that collection.
            foreach (var resource in resources)
            {
                newContainer.Resources.Add(resource.Id, resource);
            }

            return newContainer;
        }

        // START: Skim 
        public static IEnumerable<Container> Build(
            IEnumerable<string> paths,
            IConnector connector,
            bool checkForOverlappingPaths = false)
        {
            // Keys are hash codes of the normalized AbsoluteUri, so two entries that normalize to
            // the same URI count as one location, and every later one is recorded as a duplicate.
            var initialContainers = new Dictionary<int, Container>();
            var badLocations = new List<string>();
            var dupLocations = new List<string>();

            foreach (var location in paths)
            {
                // Don't accept empty strings
                if (String.IsNullOrEmpty(location)) continue;

                // Trimming first means " \\s\a " and "\\s\a" reach validation and normalization as
                // the same string, and so become duplicates.
                var pathToAppend = location.Trim();

                // Perform a general reasonableness test. Connector is responsible for this. (no path to be appended)
                if (!connector.PathUtils.ValidatePath(pathToAppend))
                {
                    badLocations.Add(pathToAppend);
                    continue;
                }
                // Make sure they're all normalized and have matching protocols...
                var uri = connector.PathUtils.NormalizePath(pathToAppend);

                var uriHash = uri.AbsoluteUri.GetHashCode();
                if (!initialContainers.ContainsKey(uriHash))
                {
                    // Resource type and name are taken from the trimmed input, not from the
                    // normalized URI.
                    var resType = connector.PathUtils.GetResourceType(pathToAppend);
                    var name = connector.PathUtils.GetFileName(pathToAppend);
                    // Each root container gets Id -1, no parent, zero size and counts, and
                    // Unassigned status.
                    initialContainers.Add(uriHash,
                        new Container()

                        {
                            Id = -1,
                            Name = name,
                            Path = uri,
                            Size = 0,
                            Parent = null,
                            ResourceType = resType.TypeId,
                            IsHidden = false,
                            NumberOfContainers = 0,
                            NumberOfFiles = 0,
                            RetrievalStatus = RetrievalStatus.Unassigned,
                            Connector = connector.Name
                        });
                }
                else
                {
                    dupLocations.Add(pathToAppend);
                }
            }

            // Duplicates are checked before malformed entries and only one exception is thrown, so
            // malformed entries go unreported while duplicates exist. The overlap check runs only
            // when both lists are empty.
            if (dupLocations.Any())
            {
                throw new Core.ANLocationException("Duplicated start locations")
                {
                    Locations = dupLocations
                };
            }

            if (badLocations.Any())
            {
                throw new Core.ANLocationException($"Badly formatted locations")
                {
                    Locations = badLocations
                };
            }

            // Overlap detection runs only when the caller asks for it.
            if (checkForOverlappingPaths)
            {
                var overlaps = IdentifyOverlappingPaths(initialContainers, connector);
                if (overlaps.Any())
                {
                    throw new Core.ANLocationException("Overlapping locations") {Locations = overlaps};
                }
            }

            // Containers come back in dictionary enumeration order, which is not promised to match
            // input order.
            return initialContainers.Values;
        }

        /// <summary>
        /// Sorting puts every path that lies under another after it, but not always straight after:
        /// "\\s\a", "\\s\a.old", "\\s\a\b" sorts so, hence the inner loop scans every later path.
        /// </summary>
        private static IEnumerable<string> IdentifyOverlappingPaths(Dictionary<int, Container> containers,
            IConnector connector)
        {
            // Paths are compared in the connector's display form and sorted with the default
            // string comparison.
            var displayPaths = containers.Select(c => connector.PathUtils.GetDisplay(c.Value.Path.AbsoluteUri))
                .OrderBy(c => c);

            var problemLocations = new HashSet<string>();

            // The separator is picked once from the first sorted path, a backslash if it contains
            // one and a slash otherwise, and then applied to every path.
            var seperator = displayPaths.First().Contains('\\') ? @"\" : "/";

            for (var i = 0; i < displayPaths.Count() - 1; i++)
            {
                var parentPath = displayPaths.ElementAt(i);
                // Appending the separator stops "\\s\ab" from matching as a child of "\\s\a": the
                // test prefix becomes "\\s\a\".
                var parentPathWithSeperator = parentPath.EndsWith(seperator) ? parentPath : parentPath + seperator;

                for (var j = i + 1; j < displayPaths.Count(); j++)
                {
                    var childPath = displayPaths.ElementAt(j);

                    if (!childPath.StartsWith(parentPathWithSeperator))
                    {
                        // A sibling such as "\\s\a.old" sorts between "\\s\a" and "\\s\a\b", so
                        // the scan goes on past it.
                        continue;
                    }

                    // Both ends of every nested pair are reported. The set keeps each path once,
                    // even when it nests under several others.
                    if (!problemLocations.Contains(parentPath))
                        problemLocations.Add(parentPath);
                    if (!problemLocations.Contains(childPath))
                        problemLocations.Add(childPath);
                }
            }

            // Empty when no location lies under another.
            return problemLocations;
        }
        // END: Skim 

        #region Helper - hash of locations
        public static int GetHash(IEnumerable<string> locations)
        {
            // The fold is order-sensitive, so the same locations in another order usually hash
            // differently. An empty list returns the starting value unchanged.
            int returnValue = 757602046;

            foreach (var location in locations)
            {
                // Every location must be non-null, because GetHashCode is called on each one.
                // Overflow wraps in the default unchecked context.
                returnValue = returnValue * 31 + location.GetHashCode();
            }
            return returnValue;
        }
        #endregion
    }
}
