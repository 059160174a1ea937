using System;
using System.Collections.Generic;

namespace CydeTec.ConnectorsFramework
{
    /// <summary>
    /// The path rules of one connector.
    /// </summary>
    public interface IPathUtils
    {
        bool ValidatePath(string path);

        /// <summary>
        /// The path in the connector's canonical form, as a URI.
        /// </summary>
        Uri NormalizePath(string path);

        IResourceType GetResourceType(string path);

        string GetFileName(string path);

        string GetFileName(Uri uri);

        string GetExtension(string path);

        /// <summary>
        /// The parents of the path, from the root down to the direct parent.
        /// </summary>
        IEnumerable<string> GetParents(string path);

        /// <summary>
        /// The path as it is shown to users.
        /// </summary>
        string GetDisplay(string path);

        string CombinePath(string folder, string file);
    }
}
