/*
 * Starts a local SQL Server test server process, shared by the test class that uses it as a
 * fixture, with two catalogs seeded from SQL scripts in a temporary folder. It exposes the server
 * address and that folder. The constructor blocks until the server prints its first line, from
 * which the listening port is read. Dispose stops the process and then deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace CydeTec.DiscoveryCenterDataAggregator.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in (stubs/SqlServer) on 127.0.0.1 at a free port with two
    /// catalogs, SalesDb and HrDb, and the logins sa/Secret1 and reader/Pass2; stops it afterwards.
    /// </summary>
    public sealed class SqlServerFixture : IDisposable
    {
        /// <summary>
        /// SalesDb's Stats has two EU rows, one whose values hold a comma and quotes and one with a
        /// NULL Value, plus one US row and an empty StringTable.
        /// </summary>
        private const string SalesSeed =
            "CREATE TABLE Stats (Name TEXT, Value TEXT, Region TEXT);" +
            "INSERT INTO Stats VALUES ('x,y', 'say \"hi\"', 'EU'), ('plain', NULL, 'EU'), ('other', 'z', 'US');" +
            "CREATE TABLE StringTable (Value TEXT);";

        /// <summary>
        /// HrDb has no StringTable, and its Value column is an integer.
        /// </summary>
        private const string HrSeed =
            "CREATE TABLE Stats (Name TEXT, Value INTEGER, Region TEXT);" +
            "INSERT INTO Stats VALUES ('staff', 42, 'EU'), ('contractors', 7, 'US');";

        private readonly Process _server;

        public SqlServerFixture()
        {
            Folder = Path.Combine(Path.GetTempPath(), "aggregator-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Path.Combine(Folder, "sales.sql"), SalesSeed);
            File.WriteAllText(Path.Combine(Folder, "hr.sql"), HrSeed);

            // --port 0 lets the server take any free port, and each --seed pairs a catalog name
            // with its script file.
            var start = new ProcessStartInfo("dotnet",
                $"\"{StandInPath()}\" --port 0 --data \"{Path.Combine(Folder, "data")}\" --login sa:Secret1 --login reader:Pass2 " +
                $"--seed \"SalesDb={Path.Combine(Folder, "sales.sql")}\" --seed \"HrDb={Path.Combine(Folder, "hr.sql")}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            _server = Process.Start(start);

            // Reading the first line waits for the server to start, and null means its output
            // ended before any line was written.
            string line = _server.StandardOutput.ReadLine() ?? throw new InvalidOperationException("The SQL Server stand-in did not start.");
            Instance = "127.0.0.1," + line.Substring(line.LastIndexOf(':') + 1);
        }

        /// <summary>Data Source of the stand-in, host,port.</summary>
        public string Instance { get; }

        public string Folder { get; }

        /// <summary>stubs/SqlServer/bin/&lt;configuration&gt;/net10.0/SqlServer.dll of this checkout.</summary>
        private static string StandInPath()
        {
            // Trimming the trailing separator makes the base directory itself the DirectoryInfo,
            // so its parent is the build configuration folder, whose name selects the server's
            // matching build output.
            var testDir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            string configuration = testDir.Parent.Name;
            var root = testDir;
            // Climbs from the test output folder until it finds the folder holding CydeTec.sln.
            while (!File.Exists(Path.Combine(root.FullName, "CydeTec.sln")))
            {
                root = root.Parent;
            }
            return Path.Combine(root.FullName, "stubs", "SqlServer", "bin", configuration, "net10.0", "SqlServer.dll");
        }

        public void Dispose()
        {
            // The process is killed and waited on so it has ended before its data folder is
            // deleted.
            _server.Kill();
            _server.WaitForExit();
            Directory.Delete(Folder, true);
        }
    }
}
