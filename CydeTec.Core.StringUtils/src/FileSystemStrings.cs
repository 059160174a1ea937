using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CydeTec.Core.StringUtils
{
    public static class FileSystemStrings
    {
        static readonly char[] _sepChars = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
        
        /// <summary>
        /// Given a path, extracts the part of the path after the last directory separator, i.e. the filename part.
        /// NOTE: do not use this to extract the directory name from a path by calling NamePart(path).Substring(0,NamePart(path).Length-NamePart(path).Substring(0, NamePart(path).LastIndexOf('/')).Length)
        /// this function not behave correctly when the directory portion of the path is '/'.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="trimTrailingSeparators"></param>
        /// <returns></returns>
        public static string NamePart(this string path, bool trimTrailingSeparators = false)
        {
            // Trimming matters for "dir/sub/", which otherwise yields an empty name.
            var actual = trimTrailingSeparators ? path.TrimEnd(_sepChars) : path;
            var lastIndex = actual.LastIndexOfAny(_sepChars);
            if (-1 == lastIndex)
            {
                // With no separator, the untrimmed original is returned, so trailing separators
                // are kept in that case.
                return path;
            }
            return actual.Substring(lastIndex + 1);
        }

        public static string ANGetFileNameWithoutExtension(string path)
        {
            // A trailing '#' marks the root of a zip entry and is dropped first, e.g. "C:\a.zip#"
            // is read as "C:\a.zip".
            if (path.Length > 1 && path[path.Length - 1] == '#')
            {
                path = path.Substring(0, path.Length - 1);
            }

            string fileNamePlusExtn;
            // find the last slash
            int lastBoundary = path.LastIndexOfAny(_sepChars);
            int temp = path.LastIndexOf(".zip#");
            // Points at the '#' so that the name starts after it, e.g. "a.zip#b.txt" gives "b".
            if (temp != -1)
                temp += 4;

            lastBoundary = Math.Max(lastBoundary, temp);
            if (lastBoundary >= 0)
            {
                fileNamePlusExtn = path.Substring(lastBoundary + 1);
            }
            else
            {
                fileNamePlusExtn = path;
            }

            int index = fileNamePlusExtn.LastIndexOf('.');
            if (-1 == index)
            {
                return fileNamePlusExtn;
            }
            return fileNamePlusExtn.Substring(0, index);
        }

        public static string ANGetFileNameWithoutExtension(string path, bool hasTemp)
        {
            string fileNamePlusExtn;
            // find the last slash
            int lastBoundary = path.LastIndexOfAny(_sepChars);
            // With hasTemp, text after the last '#' is taken as the file name.
            int temp = hasTemp ? path.LastIndexOf('#') : -1;
            lastBoundary = Math.Max(lastBoundary, temp);
            if (lastBoundary >= 0)
            {
                fileNamePlusExtn = path.Substring(lastBoundary + 1);
            }
            else
            {
                fileNamePlusExtn = path;
            }

            int index = fileNamePlusExtn.LastIndexOf('.');
            if (-1 == index)
            {
                return fileNamePlusExtn;
            }
            return fileNamePlusExtn.Substring(0, index);
        }

        public static string ANExtensionPart(string path)
        {
            var lastIndexOfExt = path.LastIndexOf('.');
            if (-1 == lastIndexOfExt)
                return string.Empty;

            // A dot inside a directory name does not count when the last segment has no extension,
            // e.g. "a.b/c" gives an empty string.
            if (path.LastIndexOfAny(_sepChars) > lastIndexOfExt)
                return string.Empty;

            return path.Substring(lastIndexOfExt);
        }

        public static string GetDirectoryName(string filename)
        {
            try
            {
                var x = filename.LastIndexOfAny(_sepChars);
                // With no separator the result is empty, and a null argument is also caught and
                // returns empty.
                return x == -1 ? String.Empty : filename.Substring(0, x);
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>Returns all the parents of a given path. <see cref="GetParentsAndSelf"/> for an inclusive version.</summary>
        /// <param name="path">the current filesystem path</param>
        /// <returns>one level of ancestor at a time.</returns>
        public static IEnumerable<string> GetAncestorsAndSelf(string path)
        {
            var normalisedPath = NormaliseZipSeparator(path);

            // A UNC prefix "\\" is skipped, so the first ancestor is "\\server" and not an empty
            // string.
            int sepIdx = normalisedPath.StartsWith(@"\\") ? 2 : 0;
            do
            {
                sepIdx = normalisedPath.IndexOfAny(_sepChars, sepIdx);
                if (sepIdx == -1)
                {
                    yield return normalisedPath;
                    break;
                }

                // Each prefix stops before a separator. For "C:\a\b" this yields "C:", "C:\a",
                // then "C:\a\b" from the final pass.
                yield return normalisedPath.Substring(0, sepIdx++);
            } while (sepIdx < normalisedPath.Length);
        }

        /// <summary>Returns all the parents of a given path. <see cref="GetParentsAndSelf"/> for an inclusive version.</summary>
        /// <param name="path">the current filesystem path</param>
        /// <returns>one level of ancestor at a time.</returns>
        public static IEnumerable<string> GetParentsAndSelf(string path)
        {
            return GetTokenisedAncestorsAndSelf(path, true);
        }

        /// <summary>Returns all the ancestors (parent and children) of a given path. <see cref="GetParentsAndSelf"/> for an inclusive version.</summary>
        /// <param name="path">the current filesystem path</param>
        /// <returns>one level of ancestor at a time.</returns>
        public static IEnumerable<string> GetAncestors(string path)
        {
            // The UNC offset is measured against the string before any scheme is removed.
            int sepIdx = path.StartsWith(@"\\") ? 2 : 0;
            const string protocol = "//";
            var protocolIdx = path.IndexOf(protocol);
            var scheme = string.Empty;

            if (protocolIdx != -1)
            {
                scheme = path.Substring(0, protocolIdx + protocol.Length);
                // After the scheme is removed, indices refer to the shortened path, and the scheme
                // is put back on each result.
                path = path.Substring(protocolIdx + protocol.Length);
            }

            // Separators are searched in the normalised path, but substrings are cut from path.
            // The two only line up when the ".zip#" rewrite keeps lengths equal, since it swaps
            // '#' for '/'.
            var normalisedPath = NormaliseZipSeparator(path);
            while (true)
            {
                sepIdx = normalisedPath.IndexOfAny(_sepChars, sepIdx);
                // The last segment is never yielded, so results hold parents only.
                if (-1 == sepIdx || sepIdx >= normalisedPath.Length - 1)
                {
                    break;
                }

                yield return scheme + path.Substring(0, sepIdx++);
            }
        }

        /// <summary>Returns the ancestors (parent and children) of a path either as string separated by slash or as tokens</summary>
        /// <param name="path">the current filesystem path</param>
        /// <param name="tokenise">whether or not the returner strings should be based on tokens or string separated by slashes</param>
        /// <returns>one level of ancestor at a time.</returns>
        public static IEnumerable<string> GetAncestors(string path, bool tokenise)
        {
            return tokenise ? GetTokenisedAncestors(path) : GetAncestors(path);
        }

        static IEnumerable<string> GetTokenisedAncestors(string path)
        {
            return GetTokenisedAncestorsAndSelf(path, false);
        }

        static IEnumerable<string> GetTokenisedAncestorsAndSelf(string path, bool includeSelf = true)
        {
            var normalisedPath = NormaliseZipSeparator(path);

            int sepIdx = normalisedPath.StartsWith(@"\\") ? 2 : 0;
            const string protocol = "//";

            var protocolIdx = normalisedPath.IndexOf(protocol);

            var scheme = string.Empty;

            if (protocolIdx != -1)
            {
                
                scheme = normalisedPath.Substring(0, protocolIdx + protocol.Length);
                normalisedPath = normalisedPath.Substring(protocolIdx + protocol.Length);
            }
            else if (sepIdx == 2)
            {
                // The UNC "\\" is moved into the scheme so it is not split into empty segments.
                scheme = normalisedPath.Substring(0, sepIdx);
                normalisedPath = normalisedPath.Substring(sepIdx);
            }

            //trim trailing separator..
            if (normalisedPath.LastIndexOfAny(_sepChars) == normalisedPath.Length - 1)
            {
                // Only one trailing separator is removed.
                normalisedPath = normalisedPath.Remove(normalisedPath.Length - 1);
            }

            if (!includeSelf)
            {
                // A separator at index 0 or none at all means no parent exists.
                if (normalisedPath.LastIndexOfAny(_sepChars) > 0)
                {
                    normalisedPath = normalisedPath.Substring(0, normalisedPath.LastIndexOfAny(_sepChars));
                }
                else
                {
                    //we have no local paths just an external
                    return new string[] { };
                }
            }

            var segments = normalisedPath.Split(_sepChars);
            if (segments.Length != 0)
            {
                segments[0] = scheme + segments[0];
            }
            
            //hack to fix a problem with invalid characters after decoding a uri.
            if (!path.StartsWith(@"file://"))
                return segments;

            //the paths are encoded as uri paths using the StringAsLocalPath formatter - 
            //we have to decode these paths to be able to match rules that operate on the FilePath field
            //it might be more efficient to decode FilePAth rather than decode once for each rule encountered.
            return segments.Select(Uri.UnescapeDataString);
        }

       // The Longest Path rule must also apply to paths within a Zip file
       // The zip path ends with a # which isn't a valid URI so we need to normalise it
        private static string NormaliseZipSeparator(string path)
        {
            int zipExtIndex = path.IndexOf(".zip#", StringComparison.InvariantCultureIgnoreCase);
            // Turns "x.zip#y" into "x.zip/y" with the same length, so the archive contents split
            // like folders. The match ignores case.
            return zipExtIndex < 0 ? path : path.Substring(0, zipExtIndex + 4) + "/" + path.Substring(zipExtIndex + 5);
        }

        public static IEnumerable<string> GetAncestors(Uri path)
        {
            var normalisedPath = NormaliseZipSeparator(path.ToString());
            // Skip(2) drops the scheme and host entries that remain after splitting on '/'. This
            // assumes a Uri that has a host.
            var segments = normalisedPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Skip(2).ToArray();
            // Ports 80 and -1 are left out. Other default ports, such as 443, are written out.
            var host = path.Scheme + "://" + path.Host + ((80 == path.Port || -1 == path.Port) ? "" : ":" + path.Port);

            if (segments.Length == 0)
            {
                yield break;
            }

            yield return host + "/";

            for (int i = 0; i < segments.Length - 1; i++)
            {
                yield return string.Format("{0}/{1}/", host, string.Join("/", segments, 0, i + 1));
            }
        }
    }
}
