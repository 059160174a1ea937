// Stand-in for Microsoft SQL Server (replaces the database server that the data aggregator, 006,
// queries). A small TDS endpoint on 127.0.0.1 that answers System.Data.SqlClient and runs the SQL it
// receives on SQLite (Microsoft.Data.Sqlite), one database file per catalog.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    /// <summary>
    /// Command line:
    /// <c>dotnet SqlServer.dll [--port N] [--data folder] [--login user:password]... [--seed Catalog=file.sql]...</c>
    /// The port (default 1433, 0 for any free one) may also come from the SQLSERVER_STANDIN_PORT
    /// environment setting. Catalog <c>X</c> is the SQLite file <c>folder/X.db</c>; <c>--seed</c> creates a
    /// catalog that does not exist yet by running the script on it.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = int.TryParse(Environment.GetEnvironmentVariable("SQLSERVER_STANDIN_PORT"), out int envPort) ? envPort : 1433;
            string dataFolder = Directory.GetCurrentDirectory();
            var logins = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var seeds = new List<KeyValuePair<string, string>>();

            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--port":
                        port = int.Parse(value);
                        i++;
                        break;
                    case "--data":
                        dataFolder = Path.GetFullPath(value);
                        i++;
                        break;
                    case "--login":
                        int colon = value.IndexOf(':');
                        logins[value.Substring(0, colon)] = value.Substring(colon + 1);
                        i++;
                        break;
                    case "--seed":
                        int equals = value.IndexOf('=');
                        seeds.Add(new KeyValuePair<string, string>(value.Substring(0, equals), value.Substring(equals + 1)));
                        i++;
                        break;
                    default:
                        Console.Error.WriteLine("Usage: dotnet SqlServer.dll [--port N] [--data folder] [--login user:password]... [--seed Catalog=file.sql]...");
                        return 2;
                }
            }

            Directory.CreateDirectory(dataFolder);
            var backend = new SqliteBackend(dataFolder);
            foreach (var seed in seeds)
            {
                backend.Seed(seed.Key, File.ReadAllText(seed.Value));
            }

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            Console.Out.Flush();

            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                var session = new TdsSession(client, logins, backend);
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }
    }
}
