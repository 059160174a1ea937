/*
 * Drives the discovery program end to end against a live local SMB server and checks its console
 * output and the Discovery.csv it writes. The SmbServer fixture is made once for the class, while
 * each test gets a new scratch folder as the working directory, so one test's CSV never shows up
 * in another. Run writes the input server list, and Capture swaps Console.Out around the call to
 * Program.Run.
 */
using System;
using System.IO;
using Xunit;

namespace CydeTec.NetworkDiscovery.Tests
{
    /// <summary>
    /// Runs the program in a scratch working directory (it writes Discovery.csv there) with its
    /// console output captured, against the smbd that SmbServer starts.
    /// </summary>
    public class NetworkDiscoveryTests : IClassFixture<SmbServer>, IDisposable
    {
        private const string Header = "LocalPath,IsNfsShare,HasAccess,UncPath,Location,NormalizedLocation";

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "nd-" + Guid.NewGuid().ToString("N"));
        private readonly string _previousDirectory = Environment.CurrentDirectory;

        /// <summary>
        /// Environment.CurrentDirectory is process-wide, so the previous value is kept and put back
        /// in Dispose before the folder is deleted.
        /// </summary>
        public NetworkDiscoveryTests()
        {
            Directory.CreateDirectory(_folder);
            Environment.CurrentDirectory = _folder;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _previousDirectory;
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ServerList_WritesEachShareWithItsAccess()
        {
            // The spaces around the address check that server names are trimmed; the three
            // expected lines are the header plus one row per share, with LocalPath and both
            // location columns empty.
            var output = Run("servers.csv", "Location\n " + SmbServer.Address + " \n");

            Assert.Contains(@"Share: \\127.0.0.1\Public", output);
            Assert.Contains("Error:\nUnable to access smb://127.0.0.1/Closed/", output);
            var lines = File.ReadAllLines("Discovery.csv");
            Assert.Equal(Header, lines[0]);
            Assert.Contains(@",False,True,\\127.0.0.1\Public,,", lines);
            Assert.Contains(@",False,False,\\127.0.0.1\Closed,,", lines);
            Assert.Equal(3, lines.Length);
        }

        /// <summary>
        /// None of these inputs gets past reading the server list, so no CSV is created; null
        /// content leaves the file unwritten, and the upper-case .CSV extension is refused as a
        /// format error.
        /// </summary>
        [Theory]
        [InlineData("missing.csv", null, "File path does not exist")]
        [InlineData("servers.CSV", "Location\n127.0.0.1\n", "File path has an incorrect format or cannot be read")]
        [InlineData("servers.csv", "Server\n127.0.0.1\n", "Cannot read the input CSV file.")]
        [InlineData("servers.csv", "Location\n", "No servers were found.")]
        public void UnusableServerList_PrintsWhyAndWritesNothing(string fileName, string content, string message)
        {
            var output = Run(fileName, content);

            Assert.StartsWith(message, output);
            Assert.False(File.Exists("Discovery.csv"));
        }

        [Fact]
        public void UnreachableServer_PrintsErrorAndWritesNoShares()
        {
            // Nothing listens on 127.0.0.2: smbd binds 127.0.0.1 only.
            var output = Run("servers.csv", "Location\n127.0.0.2\n");

            Assert.StartsWith("Error finding shares: \nServer:\n127.0.0.2\n\nError:\n", output);
            Assert.Equal(new[] { Header }, File.ReadAllLines("Discovery.csv"));
        }

        [Fact]
        public void WrongArgumentCount_PrintsUsage()
        {
            var output = Capture(() => Program.Run(new string[0]));

            Assert.StartsWith("Usage: NetDiscovery filepath\n", output);
        }

        private static string Run(string fileName, string content)
        {
            if (content != null)
            {
                File.WriteAllText(fileName, content);
            }

            return Capture(() => Program.Run(new[] { fileName }));
        }

        private static string Capture(Action action)
        {
            var previous = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(previous);
            }

            // Line endings are unified so expected strings written with \n match on any platform.
            return output.ToString().Replace("\r\n", "\n");
        }
    }
}
