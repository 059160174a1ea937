/*
 * Splits URIs into connector parts and builds them back up. ParseUri is the core step: it cuts the
 * host into server and domain, finds the path and parent path, isolates the item name (including
 * names inside ".zip#" archives), and separates an extension of up to 40 characters.
 * SplitFolderPath turns those details into a five-element array, and GetResourceType reads that
 * array to classify a location as Server or Folder. The Join overloads go the other way, building
 * a Uri from parts or appending a fragment.
 */
using System;
using System.Linq;
using System.Text;
using CydeTec.Core;
using CydeTec.Core.StringUtils;

namespace CydeTec.ConnectorsFramework
{
    public static class UriUtilities
    {
        private const string DomainSeperator = @".";
        private const string ForwardSlash = @"/";
        private const string BackSlash = @"\";

        public static string Decode(Uri original)
        {
            return original.ANAbsoluteUri().Decode();
        }

        public static string Decode(Uri original, bool removeProtocol)
        {
            return original.ANAbsoluteUri().Decode(removeProtocol);
        }

        public static string GetFileName(Uri uri)
        {
            return GetFileName(uri, false);
        }

        /// <summary>
        /// With encoded true the name stays escaped; otherwise the name part is taken and then
        /// decoded.
        /// </summary>
        public static string GetFileName(Uri uri, bool encoded)
        {
            return encoded
                ? uri.ANAbsoluteUri().ResourceFileName()
                : uri.ANAbsoluteUri().NamePart(false).Decode();
        }

        /// <summary>
        /// Gets the last element of the uri, or the host name (with port) when the uri points to a server
        /// </summary>
        public static string GetLocalName(Uri uri, bool encoded)
        {
            string[] elements = uri.AbsoluteUri.Split(new[] { '/', '#' }, StringSplitOptions.RemoveEmptyEntries);
            string name = elements.Last();

            if (elements.Length == 2)
                name = uri.Port > 0 ? uri.Host + ":" + uri.Port : uri.Host;

            if (encoded == false)
                name = name.Decode();

            return name;
        }

        public static Uri Join(string protocol, string server, string domain, string path, string port)
        {
            // Protocol and server are required. The protocol is appended as given, so it must
            // carry its own "://".
            Guard.ArgumentNullOrEmpty(protocol, "protocol");
            Guard.ArgumentNullOrEmpty(server, "server");

            var builder = new StringBuilder();

            //Append protocol.
            builder.Append(protocol);

            //Append Server.
            builder.Append(server);

            //Append domain.
            if (!string.IsNullOrEmpty(domain) && domain.Trim().Length > 0)
            {
                // Adds the dot only when missing, matching ParseUri, which keeps the leading dot
                // in the domain.
                if (!domain.StartsWith(@"."))
                    builder.Append(@".");

                builder.Append(domain);
            }
            //Append port.
            if (!string.IsNullOrEmpty(port))
            {
                // int.Parse throws on non-numeric text. Ports of zero or less, and port 80, are
                // left out.
                var portInt = int.Parse(port);
                if (portInt > 0 && portInt != 80)
                    builder.Append(":" + port);
            }
            //Append path.
            if (!string.IsNullOrEmpty(path))
            {
                if (!path.StartsWith(@"/"))
                    builder.Append(@"/");

                builder.Append(path);
            }

            return new Uri(builder.ToString());
        }

        public static Uri Join(this Uri uri, string fragment, bool addTrailingSlash = true)
        {
            var builder = new StringBuilder();
            builder.Append(fragment.TrimEnd('/'));
            if (addTrailingSlash)
            {
                builder.Append(@"/");
            }
            fragment = builder.ToString();

            // Plain string concatenation, so the base URI needs its own trailing slash to keep the
            // fragment as a separate segment.
            return new Uri(uri.AbsoluteUri + fragment);
        }

        public static string[] SplitFolderPath(string uri)
        {
            return SplitFolderPath(new Uri(uri));
        }

        public static UriDetails GetUriDetails(Uri uri)
        {
            UriDetails details;
            ParseUri(uri, true, out details);
            return details;
        }

        public static UriDetails GetUriDetails(string uri)
        {
            return GetUriDetails(new Uri(uri));
        }

        public static string[] SplitFolderPath(Uri uri)
        {
            // Get the server, domain, full path and port.
            UriDetails details;
            ParseUri(uri, true, out details);
            // Fixed order: protocol, server, domain, path, port. GetResourceType reads index 1 as
            // server and index 3 as path.
            return new [] { details.UriProtocol, details.UriServer, details.UriDomain, details.UriPath, details.Port.ToString() };
        }

        public static ResourceType GetResourceType(Uri path)
        {
            return GetResourceType(SplitFolderPath(path));
        }

        public static ResourceType GetResourceType(string[] uriSegments)
        {
            // With a server, an empty path or "/" means the server itself, and a single segment
            // such as "/share/" means a folder.
            if (!string.IsNullOrEmpty(uriSegments[1]))
            {
                var path = uriSegments[3];
                if (path.Length == 0 || path == @"/")
                    return ResourceType.Server;

                if (path.StartsWith(@"/"))
                    path = path.Remove(0, 1);

                if (path.EndsWith(@"/"))
                    path = path.Remove(path.Length - 1);

                if (path.Split('/').Length == 1)
                    return ResourceType.Folder;
            }

            // Throw back an error if the path is to a local drive
            // It is not actually possible to get the full local path during the initial Browse Request
            // as the end user may not have permissions to browse the root of the specified drive

            if (uriSegments[3].Length <= 4 && uriSegments[3].IndexOf(':') > 0)
                throw new ANUserException("Paths to local drives are not supported");

            // Every other case, including deeper paths under a server, counts as a folder.
            return ResourceType.Folder;
        }

        public static void GetParentPath(IResource resource, out string uriParentPath, out string uriPath)
        {
            //Resource url
            var uri = resource.ResourceUrl;
            var path = uri.ANAbsoluteUri();

            //Set length default.
            var lengthback = 1;

            // Folders get a trailing slash, and the search starts one character earlier so that
            // slash is skipped.
            if (resource.IsFolder)
            {
                if (!path.EndsWith(@"/"))
                    path += @"/";

                lengthback = 2;
            }

            //Determine parent path.
            var ind = path.LastIndexOf('/', path.Length - lengthback);
            // With no slash found, zero is used, which the check against serverIndex below turns
            // into an empty parent.
            ind = -1 == ind ? 0 : ind;

            // The part of the path that starts after the protocol // to the Server
            var serverIndex = path.IndexOf('/', uri.Scheme.Length + 3);
            uriPath = path.Substring(serverIndex);

            // A parent slash before the server's first path slash means the item sits at the root,
            // so the parent is empty.
            uriParentPath = ind < serverIndex ? string.Empty : path.Substring(serverIndex, ind - serverIndex + 1);

            if (resource.IsArchive)
            {
                // Archive paths end in '#' so their entries can be addressed after it.
                uriPath = uriPath + @"#";
            }
        }

        public static void ParseUri(IResource resource, out UriDetails details)
        {
            ParseUri(resource.ResourceUrl, resource.IsFolder, resource.IsArchive, out details);
        }

        public static void ParseUri(Uri uri, bool isFolder, out UriDetails details)
        {
            ParseUri(uri, isFolder, false, out details);
        }

        /// <summary>
        /// Both public ParseUri overloads and GetUriDetails end here; only the resource overload
        /// passes an archive flag.
        /// </summary>
        private static void ParseUri(Uri uri, bool isFolder, bool isArchive, out UriDetails details)
        {
            // host name can only contain LDH (letters, digits and hyphens) characters, therefore localisation is protected
            var hostname = uri.DnsSafeHost;

            // check if the host has a subdomain
            var pos = hostname.IndexOf('.');

            var uriProtocol = uri.Scheme + "://";
            string uriParentPath;
            string uriPath; 
            string nameEncoded;
            string extension = string.Empty;
            string nameNoExt;

            // "srv.corp.local" gives server "srv" and domain ".corp.local"; a host with no dot
            // gives an empty domain.
            var uriDomain = -1 == pos ? string.Empty : hostname.Substring(pos);
            var absoluteUri = uri.ANAbsoluteUri();
            var uriServer = -1 == pos ? hostname : hostname.Substring(0, pos);

            bool isServer = uri.IsUnc && uri.LocalPath.LastIndexOf('\\') == 1 || uri.LocalPath.Equals(@"/") ||
                            uri.AbsoluteUri.LastIndexOf('/') == uri.Scheme.Length + 2;

            if (isServer)
            {
                uriParentPath = string.Empty;
                uriPath = @"/";
                // UNC servers take their name from the path; other servers use the host name.
                nameEncoded = uri.IsUnc ? absoluteUri.NamePart(false) : hostname;
            }
            else
            {
                //Determine parent path.
                var lengthback = 1;

                if (isFolder)
                {
                    if (!absoluteUri.EndsWith(ForwardSlash))
                        absoluteUri += @"/";
                    lengthback = 2;
                }
                // For a folder, the trailing slash is skipped the same way as in GetParentPath.
                var ind = absoluteUri.LastIndexOf('/', absoluteUri.Length - lengthback);
                ind = -1 == ind ? 0 : ind;

                var index = absoluteUri.IndexOf(".zip#", ind, StringComparison.InvariantCultureIgnoreCase);
                // If ".zip#" follows, ind moves to the '#', so the name becomes the archive entry.
                // For ".../a.zip#b.txt" the name is "b.txt".
                if (index != -1)
                    ind = index + 4;

                // The part of the path that starts after the protocol // to the Server
                nameEncoded = isFolder ? absoluteUri.Substring(ind + 1, absoluteUri.Length - ind - 2) : absoluteUri.Substring(ind + 1);

                var serverIndex = absoluteUri.IndexOf('/', uriProtocol.Length);
                uriPath = absoluteUri.Substring(serverIndex);

                // An absolute path like "/C:" is a drive root, so it has no parent.
                if (3 == uri.AbsolutePath.Length && ':' == uri.AbsolutePath[1])
                {
                    uriParentPath = string.Empty;
                }
                else
                {
                    uriParentPath = ind < serverIndex ? string.Empty : absoluteUri.Substring(serverIndex, ind - serverIndex + 1);
                }
            }

            nameNoExt = Uri.UnescapeDataString(nameEncoded);

            // Find out what the file extension is (don't support > 40 chars)
            // NB: this method also checks whether the file name contains the extension, as opposed to the path containing extensions 
            // i.e. \\Server\path\12345.021023\file - doesn't have a file ext
            var dotIndex = nameNoExt.LastIndexOf('.');
            // E.g. "report.final.docx" gives ".docx" and "report.final". A name with no dot keeps
            // an empty extension.
            if (dotIndex != -1 && (nameNoExt.Length - dotIndex) <= 40)
            {
                extension = nameNoExt.Substring(dotIndex);
                nameNoExt = nameNoExt.Substring(0, dotIndex);
            }
            // Add port to name and extension
            if (isServer && uri.Port > 0)
            {
                nameEncoded = nameEncoded + ":" + uri.Port;
                extension = extension + ":" + uri.Port;
            }

            // Archive paths are marked with '#', as in GetParentPath.
            if (isArchive)
                uriPath += "#";

            details = new UriDetails(uriParentPath, uriPath, nameEncoded, nameNoExt, uriServer, uriDomain, uriProtocol, uri.Port, extension);
        }
    }
}
