/*
 * Immutable bundle of the parts UriUtilities.ParseUri extracts from a URI: protocol, server,
 * domain, port, path, parent path, and the item's name and extension.
 */
namespace CydeTec.ConnectorsFramework
{
    
    public class UriDetails
    {
        private readonly string _uriProtocol;
        private readonly string _uriDomain;
        private readonly string _uriServer;
        private readonly string _uriPath;
        private readonly string _uriParentPath;
        private readonly string _nameNoExt;
        private readonly string _nameEncoded;
        private readonly int _port;
        private readonly string _extension;

        /// <summary>
        /// Parameter order differs from field order: parent path comes before path, and encoded
        /// name before plain name. Callers must pass arguments in exactly this order.
        /// </summary>
        public UriDetails(string uriParentPath, string uriPath, string nameEncoded, string nameNoExt, string uriServer, string uriDomain, string uriProtocol, int port, string extension)
        {
            _uriProtocol = uriProtocol;
            _port = port;
            _uriDomain = uriDomain;
            _uriServer = uriServer;
            _uriPath = uriPath;
            _uriParentPath = uriParentPath;
            _nameEncoded = nameEncoded;
            _nameNoExt = nameNoExt;
            _extension = extension;
        }

        public string UriProtocol
        {
            get { return _uriProtocol; }
        }

        /// <summary>
        /// Includes the leading dot, e.g. ".corp.local" for host "srv.corp.local".
        /// </summary>
        public string UriDomain
        {
            get { return _uriDomain; }
        }

        public string UriServer
        {
            get { return _uriServer; }
        }

        public string UriPath
        {
            get { return _uriPath; }
        }

        public string UriParentPath
        {
            get { return _uriParentPath; }
        }

        /// <summary>
        /// Unescaped name with its extension removed.
        /// </summary>
        public string NameNoExt
        {
            get { return _nameNoExt; }
        }

        /// <summary>
        /// Still percent-escaped. For server URIs with a port, ParseUri appends ":port", e.g.
        /// "srv:8080".
        /// </summary>
        public string NameEncoded
        {
            get { return _nameEncoded; }
        }

        public int Port
        {
            get { return _port; }
        }
        /// <summary>
        /// Includes the dot. For servers with a port, ParseUri also appends ":port" here.
        /// </summary>
        public string Extension
        {
            get { return _extension; }
        }
    }
}
