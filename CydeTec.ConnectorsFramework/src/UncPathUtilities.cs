/*
 * Normalizes and checks UNC-style paths. FormatPath turns input into a form beginning with "\\",
 * and the IsValid* checks each format the path, then test how many separators it has before
 * running the shared IsValidPath character and prefix test. GetFileName and GetFolderPath split
 * names from paths, with special handling for entries inside ".zip#" archives.
 */
using System;
using System.IO;
using System.Linq;
using CydeTec.Core.StringUtils;

namespace CydeTec.ConnectorsFramework
{
    public static class UncPathUtilities
    {
        public const string UncPathSeperator = "\\";
        public const string UncPathStart = @"\\";
        public const string WebPathSeperator = "/";
        public const string WebPathStart = @"//";
        private const string ZipFileIdentifier = ".zip#";

        /// <summary>
        /// Drops one trailing slash of either kind before taking the name.
        /// </summary>
        public static string GetFileName(string path)
        {
            //strip away traling slash if it exists.
            if (path.EndsWith(@"\") || path.EndsWith(@"/"))
                path = path.Remove(path.Length - 1);

            var zipFilePointIndex = path.IndexOf(ZipFileIdentifier, StringComparison.InvariantCultureIgnoreCase);
            // Adding 5, the length of ".zip#", keeps only the entry path after it; e.g.
            // "\\srv\a.zip#dir\b.txt" becomes "dir\b.txt". Matching ignores case.
            path = zipFilePointIndex == -1 ? path : path.Substring(zipFilePointIndex + 5);
            // Don't remove extention
            return FileSystemStrings.NamePart(path, false);
        }

        /// <summary>
        /// Only a trailing backslash is stripped here, unlike GetFileName. The directory part is
        /// then normalized by FormatPath.
        /// </summary>
        public static string GetFolderPath(string path)
        {
            //strip away traling slash if it exists.
            if (path.EndsWith(@"\"))
                path = path.Remove(path.Length - 1);

            return FormatPath(FileSystemStrings.GetDirectoryName(path));
        }

        public static string GetExtension(string path)
        {
            return FileSystemStrings.ANExtensionPart(path);
        }

        public static string FormatPath(string path)
        {
            string formattedPath = path.Replace("file://", "");

            if (formattedPath.IndexOf("/") >= 0)
                formattedPath = formattedPath.Replace("/", "\\");

            // Adds backslashes one at a time until the "\\" prefix appears; an empty string
            // becomes "\\".
            while (!formattedPath.StartsWith(UncPathStart))
            {
                formattedPath = formattedPath.Insert(0, "\\");
            }
            
            // A trailing backslash is added only when the path has no dot anywhere, so
            // "\\srv.corp\share" is left without one.
            if (!formattedPath.EndsWith("\\") && formattedPath.IndexOf('.') < 0)
            {
                formattedPath = formattedPath.Insert(formattedPath.Length, "\\");
            }

            return formattedPath;
        }

        public static bool IsValidServerPath(string path)
        {
            path = FormatPath(path);

            // Prevent paths of the form \\server\sharename - consider it to be invalid as a server.
            var secondSlashPosition = path.IndexOf("\\", 2);
            // Looks for a separator after the leading "\\". "\\srv\" passes because that separator
            // is last, while "\\srv\share\" fails because one comes before the end.
            if (secondSlashPosition > 0 && secondSlashPosition < path.Length - 1)
                return false;

            return IsValidPath(path);
        }

        public static bool IsValidFileSharePath(string path)
        {
            path = FormatPath(path);

            // Prevent paths of the form \\server and \\server\dir\subdir - consider them to be invalid as a file share.
            var firstSlashPosition = path.Trim('\\').IndexOf('\\');
            var lastSlashPosition = path.Trim('\\').LastIndexOf('\\');

            if (firstSlashPosition <= 0 || firstSlashPosition != lastSlashPosition)
                return false;

            return IsValidPath(path);
        }

        public static bool IsValidDirectoryPath(string path)
        {
            path = FormatPath(path);
            // Prevent paths of the type of \\servername\ and \\server (consider it to be invalid as a directory).

            int secondSlashPosition = path.IndexOf("\\", 2);
            // Rejects "\\srv" (no separator after the start) and "\\srv\" (the only one is last).
            // "\\srv\dir\" passes.
            if (secondSlashPosition <= 0 || secondSlashPosition == path.Length - 1)
                return false;

            return IsValidPath(path);
        }

        public static bool IsValidPath(string path)
        {
            // Any character from Path.GetInvalidPathChars makes the path invalid.
            if (!Path.GetInvalidPathChars().All(invalidChar => path.IndexOf(invalidChar) < 0))
                return false;

            var pathIndex = path.StartsWith("file:") ? 5 : 0;

            // The last "\\" or "//" must be the leading one (after "file:" if present), so a
            // doubled separator later, as in "\\srv\\x", fails.
            return path.LastIndexOf(UncPathStart, StringComparison.InvariantCulture) == pathIndex ||
                   path.LastIndexOf(WebPathStart, StringComparison.InvariantCulture) == pathIndex;
        }

        public static ResourceType GetResourceType(string path)
        {
            // Builds a Uri from the path, which throws for strings that are not absolute URIs.
            return UriUtilities.GetResourceType(new Uri(path));
        }
    }
}
