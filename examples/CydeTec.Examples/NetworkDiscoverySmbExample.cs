using System;
using System.Net;
using CydeTec.NetworkDiscovery.Smb;

namespace CydeTec.Examples
{
    /// <summary>
    /// Checks whether a share can be read: <c>NetworkDiscoverySmb smb://127.0.0.1/Public [user password]</c>
    /// (no user: the process's default credentials, a guest on Linux). Prints the verifier's answer
    /// and, when refused, the reason NetShare gives.
    /// </summary>
    public static class NetworkDiscoverySmbExample
    {
        public static void Run(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: CydeTec.Examples.exe NetworkDiscoverySmb <smb://server/share> [user password]");
                return;
            }

            var share = new Uri(args[0]);
            var credential = args.Length > 2 ? new NetworkCredential(args[1], args[2]) : CredentialCache.DefaultNetworkCredentials;

            var hasAccess = new LocationVerifier().VerifyAccess(share, credential);
            Console.WriteLine($"{share}: {(hasAccess ? "readable" : "not readable")}");
            if (!hasAccess)
            {
                try
                {
                    NetShare.ValidateAccess(share, credential);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.GetType().Name + ": " + ex.Message);
                }
            }
        }
    }
}
