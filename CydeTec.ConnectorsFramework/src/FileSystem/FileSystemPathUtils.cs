/*
 * Checks, normalizes and splits paths of the local file system for callers of IPathUtils. Each
 * public method passes its input through ToLocalPath, so a file: URI and a plain path are handled
 * alike. Trailing separators are trimmed wherever the last segment or the parent is wanted, except
 * on a root. No state is kept; GetResourceType alone looks at the disk, and NormalizePath and
 * GetParents resolve a relative path against the process's current directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CydeTec.ConnectorsFramework.Utilities;

namespace CydeTec.ConnectorsFramework.FileSystem
{
    /// <summary>
    /// Path rules of the local file system: paths are this machine's paths (absolute, with its
    /// separators); a file:// address is taken as its local path.
    /// </summary>
    public class FileSystemPathUtils : IPathUtils
    {
        public bool ValidatePath(string path)
        {
            // Invalid characters are checked on the raw string, before a file: URI becomes its
            // local path; a relative path such as "docs/a.txt" gives false, because only rooted
            // results pass.
            if (string.IsNullOrEmpty(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                return false;

            return Path.IsPathRooted(ToLocalPath(path));
        }

        public Uri NormalizePath(string path)
        {
            var fullPath = Path.GetFullPath(ToLocalPath(path));
            // The Unix root "/" alone is not read as a file URI, so it is given as one.
            return fullPath == "/" ? new Uri(Uri.UriSchemeFile + ":///") : new Uri(fullPath);
        }

        public IResourceType GetResourceType(string path)
        {
            var localPath = ToLocalPath(path);
            // A path that does not exist counts as a folder only if it ends with a separator:
            // "/tmp/new/" gives Folder, while "/tmp/new" gives File.
            var isFolder = Directory.Exists(localPath) || EndsWithSeparator(localPath);
            return new ResourceTypeInfo(isFolder ? ResourceType.Folder : ResourceType.File);
        }

        public string GetFileName(string path)
        {
            return Path.GetFileName(TrimSeparators(ToLocalPath(path)));
        }

        public string GetFileName(Uri uri)
        {
            return GetFileName(uri.LocalPath);
        }

        public string GetExtension(string path)
        {
            return Path.GetExtension(TrimSeparators(ToLocalPath(path)));
        }

        public IEnumerable<string> GetParents(string path)
        {
            var parents = new List<string>();
            // Trimming first stops a trailing separator from making the folder its own parent;
            // "/a/b/" becomes "/a/b", whose parents are "/a" and "/". GetDirectoryName of a root
            // gives null, which ends the loop, so a root has no parents. The list is then reversed
            // to put the root first.
            var parent = Path.GetDirectoryName(TrimSeparators(Path.GetFullPath(ToLocalPath(path))));
            while (!string.IsNullOrEmpty(parent))
            {
                parents.Add(parent);
                parent = Path.GetDirectoryName(parent);
            }

            parents.Reverse();
            return parents;
        }

        public string GetDisplay(string path)
        {
            return ToLocalPath(path);
        }

        public string CombinePath(string folder, string file)
        {
            return Path.Combine(ToLocalPath(folder), file);
        }

        private static string ToLocalPath(string path)
        {
            Uri uri;
            // Only strings that begin with "file:" and parse as an absolute URI are converted; any
            // other text, null included, is returned unchanged.
            if (path != null && path.StartsWith(Uri.UriSchemeFile + ":", StringComparison.OrdinalIgnoreCase) && Uri.TryCreate(path, UriKind.Absolute, out uri))
                return uri.LocalPath;

            return path;
        }

        private static bool EndsWithSeparator(string path)
        {
            return path.EndsWith(Path.DirectorySeparatorChar.ToString()) || path.EndsWith(Path.AltDirectorySeparatorChar.ToString());
        }

        private static string TrimSeparators(string path)
        {
            var trimmed = path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // A root ("/" or "C:\") stays as it is.
            return trimmed.Length == 0 || trimmed.Last() == Path.VolumeSeparatorChar ? path : trimmed;
        }
    }
}
