/*
 * Console tool that reads a server list from the CSV named by its only argument, lists each
 * server's shares over SMB and tests access to each one. Every server's shares are then passed to
 * the result writer. An error from the list reader ends the run; an error while listing one server
 * is printed, and that server's Shares are left unchanged. Main waits for a key after Run returns,
 * so the console stays open.
 */
using CydeTec.NetworkDiscovery.Csv;
using CydeTec.NetworkDiscovery.Model;
using CydeTec.NetworkDiscovery.Smb;
using SharpCifs.Smb;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace CydeTec.NetworkDiscovery
{
    /// <summary>
    /// Lists the shares of each server named in the input CSV, checks which of them the program's
    /// credentials can read, and writes them to Discovery.csv in the working directory.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            Run(args);

            Console.Write(Messages.WaitForKeyPressMessage);
            Console.ReadKey();
        }

        public static void Run(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine(Messages.UsageInformation);
                return;
            }

            IServerListReader serverListReader = new CsvServerListReader();
            IResultWriter resultWriter = new ResultCsvWriter();
            ILocationVerifier locationVerifier = new LocationVerifier();
            // These are the credentials of the user running the process. The same credential is
            // used to list shares, to check access and to fetch the error text.
            NetworkCredential credential = CredentialCache.DefaultNetworkCredentials;

            List<NetworkLocation> servers;
            try
            {
                servers = serverListReader.ReadServersFromFile(args[0]).ToList();
            }
            catch (NetworkDiscoveryException ex)
            {
                Console.WriteLine(ex.Message);
                return;
            }

            if (!servers.Any())
            {
                Console.WriteLine(Messages.NoServersFound);
                return;
            }

            // Reset and Prepare run only after the list has been read and found to hold servers,
            // and before the first server is written.
            resultWriter.Reset();
            resultWriter.Prepare();

            foreach (var server in servers)
            {
                var discovery = DiscoverShares(server, credential);
                if (discovery.DiscoverySuccessful)
                {
                    foreach (var share in server.Shares)
                    {
                        Console.WriteLine(Messages.FoundShareTemplate, server.NormalizedLocation, share.UncPath);

                        // The result is kept on the share itself, so the writer below receives it
                        // along with the path.
                        share.HasAccess = locationVerifier.VerifyAccess(share.SmbUri, credential);
                        if (share.HasAccess)
                        {
                            Console.WriteLine(Messages.AccessVerifiedTemplate, server.NormalizedLocation, share.UncPath);
                        }
                        else
                        {
                            // A failed check is run again through GetAccessError, only to obtain
                            // an error text for this line.
                            Console.WriteLine(Messages.AccessVerifiedFailedTemplate, server.NormalizedLocation, GetAccessError(share, credential));
                        }
                    }
                }

                // Runs for every server, whether or not its shares were found.
                resultWriter.WriteShareDiscovery(discovery.ServerLocation.Shares);
            }
        }

        /// <summary>
        /// Lists the disk shares of a server through SMB; on failure prints the error and leaves the
        /// server without shares.
        /// </summary>
        private static ShareDiscoveryDto DiscoverShares(NetworkLocation server, NetworkCredential credential)
        {
            try
            {
                var auth = new NtlmPasswordAuthentication(credential.Domain, credential.UserName, credential.Password);
                var serverPath = new SmbFile(new Uri("smb://" + server.NormalizedLocation + "/"), auth);
                // Each entry that ListFiles returns on the server root becomes a share; its
                // trailing "/" is dropped, so "docs/" on "fs01" gives \\fs01\docs. HasAccess stays
                // false until it is checked.
                server.Shares = serverPath.ListFiles()
                    .Select(share => new Share($@"\\{server.NormalizedLocation}\{share.GetName().TrimEnd('/')}", false))
                    .ToList();
                return new ShareDiscoveryDto(server, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine(Messages.ErrorFindingSharesTemplate, server.NormalizedLocation, ex.Message);
                return new ShareDiscoveryDto(server, false);
            }
        }

        /// <summary>
        /// The verifier only answers true or false; the reason comes from NetShare itself.
        /// </summary>
        private static string GetAccessError(Share share, NetworkCredential credential)
        {
            try
            {
                NetShare.ValidateAccess(share.SmbUri, credential);
                // If the second check passes, the UNC path is printed in place of an error text.
                return share.UncPath;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
