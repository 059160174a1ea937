/*
 * Checks through the SharpCifs library that an SMB location exists and can be listed with a given
 * credential, and reports failure only by exception. ValidateAccess builds NTLM authentication,
 * makes sure the URI ends in a slash, checks that the path exists and then lists it. It maps
 * library errors to standard .NET exceptions.
 */
namespace CydeTec.NetworkDiscovery.Smb
{
    using System;
    using System.Runtime.InteropServices;
    using CydeTec.NetworkDiscovery.Smb.Model;
    using System.Net;
    using System.Diagnostics.Contracts;
    using SharpCifs.Smb;
    using System.IO;

    public static class NetShare
    {
        [DllImport("netapi32", CharSet = CharSet.Unicode)]
        static extern int NetShareEnum(
             string lpServerName,
             int dwLevel,
             out nint lpBuffer,
             int dwPrefMaxLen,
             out int entriesRead,
             out int totalEntries,
             ref int hResume);

        [DllImport("Netapi32.dll")]
        static extern int NetApiBufferFree(nint Buffer);

        public static void ValidateAccess(Uri smbUri, NetworkCredential credential)
        {
            var auth = new NtlmPasswordAuthentication(credential.Domain, credential.UserName, credential.Password);
            if (!smbUri.PathAndQuery.EndsWith("/"))
            {
                smbUri = new Uri(smbUri.AbsoluteUri + "/");
            }

            SmbFile smbNetworkPath = new SmbFile(smbUri, auth);

            try
            {
                if (!smbNetworkPath.Exists())
                {
                    throw new DriveNotFoundException($"Cannot find network path '{smbUri.OriginalString}'");
                }

                // Listing forces an authenticated read, so this checks read rights and not only
                // existence; the result is thrown away.
                smbNetworkPath.ListFiles();
            }
            catch (SmbAuthException)
            {
                // This handler comes before the general SmbException one, so credential failures
                // stay separate from missing paths.
                throw new UnauthorizedAccessException($"Unable to access {smbUri.OriginalString} with {credential.UserName}");
            }
            catch (SmbException)
            {
                // Any other SMB error is reported as a missing path.
                throw new DriveNotFoundException($"Cannot find network path '{smbUri.OriginalString}'");
            }
        }
    }
}
