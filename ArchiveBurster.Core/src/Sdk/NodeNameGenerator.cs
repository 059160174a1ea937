/*
 * Helpers shared by the name generators that turn mailbox names into names the file system
 * accepts. Folder and message names have invalid characters replaced with '_'. Message names also
 * carry a hex Murmur32 hash of the item id and an optional clash index. Exists checks for both
 * files and directories, which lets subclasses probe for a free name. An RFC 2396 escape helper
 * sits alongside.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using CydeTec.Core;
using Murmur;
using NLog;

namespace ArchiveBurster.Core.Sdk
{
    public class NodeNameGenerator
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        private static readonly HashAlgorithm Murmur32 = MurmurHash.Create32();
        /// <summary>
        /// Both sets add '#', both slashes, ':', '*' and '?' to the platform's invalid characters;
        /// folders use the path set, and message subjects use the file-name set.
        /// </summary>
        private static readonly IEnumerable<char> InvalidPathChars         = Path.GetInvalidPathChars().Concat(new []{'#', '\\', '/', ':', '*', '?'});
        private static readonly IEnumerable<char> InvalidFileNameChars     = Path.GetInvalidFileNameChars().Concat(new[] {'#', '\\', '/', ':', '*', '?'});

        public static string CreateSafeFolderNodeName(string nodeName)
        {
            // The folder name must not be null or empty; each invalid character is replaced in
            // turn with '_'.
            Guard.NotNullOrEmpty(()=>nodeName, nodeName);
            try
            {
                // Mutable and pure immutable methods - I could have gone down the road of writing some kind of Immutible helper
                // but wanted the code to be compact and in one location, hence this method :)
                return InvalidPathChars.Aggregate(nodeName, (current, invalidChar) => current.Replace(invalidChar, '_'));    
            }
            catch (Exception e)
            {
                Log.Error("Error generating folder name : {0} - " + nodeName, e.Message);
                throw;
            }
            
        }

        public static string CreateSafeMessageNodeName(string prefix, string id, int index, string subject, string extension)
        {
            Guard.NotNullOrEmpty(() => id, id);
            // A null or empty subject becomes "No subject".
            var safeSubject = string.IsNullOrEmpty(subject) ? "No subject" : InvalidFileNameChars.Aggregate(subject, (current, invalidChar) => current.Replace(invalidChar, '_'));
            // A 32-bit hash gives 4 bytes, which format as 8 uppercase hex characters.
            var idToken = string.Concat(Murmur32.ComputeHash(Encoding.UTF8.GetBytes(id)).Select(b => b.ToString("X2")));
            try
            {
                var indexDisplay = index > 0 ? string.Format(" ({0})", index) : "";
                // With index 2 this gives "(prefix) subject (HASH) (2).eml"; with index 0 the "
                // (2)" part is left out.
                return string.Format("({0}) {1} ({2}){3}.{4}", prefix, safeSubject, idToken, indexDisplay, extension);
                
            }
            catch (Exception e)
            {
                Log.Error("Error generating filename : {0} - " + safeSubject + " " + idToken, e.Message);
                throw;
            }
            
        }

        /// <summary>
        /// A path taken by either a directory or a file counts as existing, so a generated name
        /// never clashes with either.
        /// </summary>
        protected static bool Exists(string finalPath)
        {
            return Directory.Exists(finalPath) || File.Exists(finalPath);
        }

        
    }

    public static class UriRfc2396
    {
        /// <summary>
        ///     Rfc 2396 is our best bet for attachment naming when you want maximum compatibilty with various email clients.
        /// </summary>
        internal static string EscapeDataString(string value)
        {
            Guard.NotNullOrEmpty(() => value, value);
            // UrlEncode writes spaces as '+', which become "%20", and the encoded apostrophe is
            // turned back into "'"; for example "it's a" becomes "it's%20a".
            return (System.Net.WebUtility.UrlEncode(value).Replace("+", "%20").Replace("%27", "'"));
        }
    }
}
