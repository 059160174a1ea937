// Stand-in for SharpCifs.Smb.SmbFile (SharpCifs is not served): a server, share or folder named
// by an smb://server[:port]/share/path/ address, handed to SMBLibrary's SMB2 client. Each call
// connects, logs in with the given credentials, does its work and disconnects.
namespace SharpCifs.Smb
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using SMBLibrary;
    using SMBLibrary.Client;

    public class SmbFile
    {
        /// <summary>
        /// Only this port is tried; SharpCifs falls back to NetBIOS port 139 when 445 refuses the
        /// connection.
        /// </summary>
        private const int DefaultPort = 445;

        private readonly Uri _uri;
        private readonly NtlmPasswordAuthentication _auth;

        public SmbFile(Uri uri, NtlmPasswordAuthentication auth)
        {
            _uri = uri;
            _auth = auth;
        }

        /// <summary>
        /// The last part of the address: a share or folder name ends with '/'.
        /// </summary>
        public string GetName()
        {
            var segments = _uri.Segments;
            return Uri.UnescapeDataString(segments[segments.Length - 1]);
        }

        /// <summary>
        /// True for a reachable server, or for a share or path that is there; false for a share or
        /// path that is not. Refused credentials throw SmbAuthException, other failures SmbException.
        /// </summary>
        public bool Exists()
        {
            return WithSession(client =>
            {
                if (ShareName == null)
                {
                    return true;
                }

                NTStatus status;
                var store = client.TreeConnect(ShareName, out status);
                if (status == NTStatus.STATUS_BAD_NETWORK_NAME)
                {
                    return false;
                }

                Check(status, "Connecting to share " + ShareName);
                try
                {
                    if (PathInShare.Length == 0)
                    {
                        return true;
                    }

                    object handle;
                    FileStatus fileStatus;
                    status = store.CreateFile(out handle, out fileStatus, PathInShare, AccessMask.SYNCHRONIZE | (AccessMask)FileAccessMask.FILE_READ_ATTRIBUTES,
                        0, ShareAccess.Read | ShareAccess.Write | ShareAccess.Delete, CreateDisposition.FILE_OPEN, 0, null);
                    if (status == NTStatus.STATUS_OBJECT_NAME_NOT_FOUND || status == NTStatus.STATUS_OBJECT_PATH_NOT_FOUND)
                    {
                        return false;
                    }

                    Check(status, "Opening " + PathInShare);
                    store.CloseFile(handle);
                    return true;
                }
                finally
                {
                    store.Disconnect();
                }
            });
        }

        /// <summary>
        /// The shares of a server address (smb://server/), or the entries of a share or folder.
        /// </summary>
        public SmbFile[] ListFiles()
        {
            return WithSession(client => ShareName == null ? ListShares(client) : ListFolder(client));
        }

        private string[] Segments => _uri.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();

        private string ShareName => Segments.FirstOrDefault();

        private string PathInShare => string.Join("\\", Segments.Skip(1));

        private SmbFile[] ListShares(SMB2Client client)
        {
            NTStatus status;
            List<string> shares = client.ListShares(out status);
            Check(status, "Listing shares");
            return shares.Select(name => Child(name, true)).ToArray();
        }

        private SmbFile[] ListFolder(SMB2Client client)
        {
            NTStatus status;
            var store = client.TreeConnect(ShareName, out status);
            Check(status, "Connecting to share " + ShareName);
            try
            {
                object handle;
                FileStatus fileStatus;
                status = store.CreateFile(out handle, out fileStatus, PathInShare, AccessMask.GENERIC_READ, FileAttributes.Directory,
                    ShareAccess.Read | ShareAccess.Write | ShareAccess.Delete, CreateDisposition.FILE_OPEN, CreateOptions.FILE_DIRECTORY_FILE, null);
                Check(status, "Opening folder " + _uri.AbsolutePath);
                try
                {
                    List<QueryDirectoryFileInformation> entries;
                    status = store.QueryDirectory(out entries, handle, "*", FileInformationClass.FileDirectoryInformation);
                    if (status != NTStatus.STATUS_NO_MORE_FILES)
                    {
                        Check(status, "Listing folder " + _uri.AbsolutePath);
                    }

                    return entries.Cast<FileDirectoryInformation>()
                        .Where(entry => entry.FileName != "." && entry.FileName != "..")
                        .Select(entry => Child(entry.FileName, (entry.FileAttributes & FileAttributes.Directory) != 0))
                        .ToArray();
                }
                finally
                {
                    store.CloseFile(handle);
                }
            }
            finally
            {
                store.Disconnect();
            }
        }

        private SmbFile Child(string name, bool isFolder)
        {
            var baseUri = _uri.AbsoluteUri.EndsWith("/") ? _uri : new Uri(_uri.AbsoluteUri + "/");
            return new SmbFile(new Uri(baseUri, Uri.EscapeDataString(name) + (isFolder ? "/" : string.Empty)), _auth);
        }

        private T WithSession<T>(Func<SMB2Client, T> work)
        {
            var client = new PortClient();
            if (!client.Connect(ResolveHost(), _uri.Port > 0 ? _uri.Port : DefaultPort))
            {
                throw new SmbException($"Failed to connect to {_uri.Host}");
            }

            try
            {
                Check(client.Login(_auth.Domain, _auth.Username, _auth.Password), "Logging in to " + _uri.Host);
                try
                {
                    return work(client);
                }
                finally
                {
                    client.Logoff();
                }
            }
            finally
            {
                client.Disconnect();
            }
        }

        private IPAddress ResolveHost()
        {
            IPAddress address;
            if (IPAddress.TryParse(_uri.Host, out address))
            {
                return address;
            }

            try
            {
                var addresses = Dns.GetHostAddresses(_uri.Host);
                return addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses.First();
            }
            catch (Exception ex) when (ex is SocketException || ex is InvalidOperationException)
            {
                throw new SmbException($"Unknown server {_uri.Host}: {ex.Message}");
            }
        }

        private static void Check(NTStatus status, string what)
        {
            if (status == NTStatus.STATUS_SUCCESS)
            {
                return;
            }

            var message = $"{what} failed: {status}";
            switch (status)
            {
                case NTStatus.STATUS_ACCESS_DENIED:
                case NTStatus.STATUS_LOGON_FAILURE:
                case NTStatus.STATUS_WRONG_PASSWORD:
                case NTStatus.STATUS_ACCOUNT_RESTRICTION:
                case NTStatus.STATUS_ACCOUNT_DISABLED:
                case NTStatus.STATUS_ACCOUNT_LOCKED_OUT:
                case NTStatus.STATUS_PASSWORD_EXPIRED:
                    throw new SmbAuthException(message);
                default:
                    throw new SmbException(message);
            }
        }

        /// <summary>
        /// SMBLibrary connects to a chosen port only through a protected overload.
        /// </summary>
        private class PortClient : SMB2Client
        {
            public bool Connect(IPAddress address, int port)
            {
                return Connect(address, SMBTransportType.DirectTCPTransport, port);
            }
        }
    }
}
