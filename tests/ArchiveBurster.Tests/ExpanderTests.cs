/*
 * These are end-to-end tests of the console expander. Each test gets its own input and output
 * folders under the temp path and copies the shared sample archive into the input folder. It then
 * launches the program under Mono through Run and checks both the console text and the files left
 * in the output folder. Run fails the test on a nonzero exit code, so even the argument-error
 * cases must exit with 0. Files turns the output tree into sorted, slash-separated relative paths
 * so that a whole listing can be compared in one assertion.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace ArchiveBurster.Tests
{
    /// <summary>
    /// Runs DiscoveryCenterExpander.Console.exe as a user does, on PST files made by the tests'
    /// writer: an Inbox with two messages "Hello: World?" (ids 0x200024, 0x200044), Inbox/"Projects:
    /// 2024" with one message without subject (0x200064), and Contacts with one contact.
    /// </summary>
    public class ExpanderTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a unique folder, and
        /// Dispose removes it together with everything the program wrote.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "expander-" + Guid.NewGuid().ToString("N"));
        private readonly string _source;
        private readonly string _output;

        public ExpanderTests()
        {
            _source = Path.Combine(_folder, "in");
            _output = Path.Combine(_folder, "out");
            Directory.CreateDirectory(_source);
            Directory.CreateDirectory(_output);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// The sample PST, written once into the tests' output folder (where it stays, for trying
        /// the program by hand), copied into this test's input folder under the given name.
        /// </summary>
        private static readonly Lazy<string> Sample = new Lazy<string>(() =>
        {
            var writer = new PstWriter();
            var inbox = writer.AddFolder(PstWriter.IpmSubtreeId, "Inbox");
            writer.AddMessage(inbox, "Hello: World?", new DateTime(2024, 1, 31, 9, 15, 0, DateTimeKind.Utc), "First greeting");
            writer.AddMessage(inbox, "Hello: World?", new DateTime(2024, 1, 31, 17, 40, 0, DateTimeKind.Utc), "Second greeting");
            writer.AddMessage(writer.AddFolder(inbox, "Projects: 2024"), null, new DateTime(2024, 2, 1, 12, 0, 0, DateTimeKind.Utc), "Plan");
            // The contact gets an empty body and the IPM.Contact class; the first test expects a
            // Contacts folder for it but no EML file.
            writer.AddMessage(writer.AddFolder(PstWriter.IpmSubtreeId, "Contacts"), "Jane Doe", new DateTime(2024, 2, 2, 8, 0, 0, DateTimeKind.Utc), "", "IPM.Contact");
            // The default Lazy mode lets only one thread build this file, even if several tests
            // ask for it at once; later tests reuse the same path.
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.pst");
            writer.Save(path);
            return path;
        });

        private string WriteSample(string name)
        {
            var path = Path.Combine(_source, name);
            File.Copy(Sample.Value, path);
            return path;
        }

        private static string Run(params string[] args)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DiscoveryCenterExpander.Console.exe");
            // Each argument is wrapped in quotes, so paths containing spaces reach the program as
            // single arguments.
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardInput = true
            };
            // Asks Mono to resolve file paths regardless of case and backslashes, as Windows
            // would.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(start))
            {
                // Closing standard input makes any console read in the program end at once instead
                // of waiting.
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                // Windows line endings are folded so that the expected texts can use \n alone.
                return output.Replace("\r\n", "\n");
            }
        }

        private string[] Files(string extension)
        {
            return Directory.GetFiles(_output, "*." + extension, SearchOption.AllDirectories)
                .Select(f => f.Substring(_output.Length + 1).Replace('\\', '/')).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void PstIsExpandedToEmlFilesNamedByDateSubjectAndHash()
        {
            var output = Run(WriteSample("sample.pst"), _output, "eml");

            Assert.Contains("Starting to expand sample.pst\n", output);
            Assert.EndsWith("All files extracted successfully\n", output);
            // The two same-day messages with the same subject differ only in the hash; ':' and '?'
            // become '_', and a missing subject becomes No Subject. Ordinal order puts 8B24F363
            // before FBB68535.
            Assert.Equal(new[]
            {
                "sample.pst/Inbox/(20240131) Hello_ World_ (8B24F363).eml",
                "sample.pst/Inbox/(20240131) Hello_ World_ (FBB68535).eml",
                "sample.pst/Inbox/Projects_ 2024/(20240201) No Subject (374DAF87).eml"
            }, Files("eml"));
            Assert.True(Directory.Exists(Path.Combine(_output, "sample.pst", "Contacts")));
            Assert.True(File.Exists(Path.Combine(_output, "DiscoveryCenterExpander.log")));
            // The file named 8B24F363 holds the later, 17:40 message, so the listing order says
            // nothing about the order of sending.
            var message = MimeKit.MimeMessage.Load(Path.Combine(_output, "sample.pst", "Inbox", "(20240131) Hello_ World_ (8B24F363).eml"));
            Assert.Equal("Hello: World?", message.Subject);
            Assert.Equal(new DateTimeOffset(2024, 1, 31, 17, 40, 0, TimeSpan.Zero), message.Date);
            Assert.Equal("Second greeting", message.TextBody.Trim());
        }

        [Fact]
        public void PstIsExpandedToMsgFiles()
        {
            // The upper-case archive name is kept as the output folder name, and the hashes are
            // the same as in the EML run, so they do not depend on the output format.
            Run(WriteSample("SAMPLE.PST"), _output, "msg");

            Assert.Equal(new[]
            {
                "SAMPLE.PST/Inbox/(20240131) Hello_ World_ (8B24F363).msg",
                "SAMPLE.PST/Inbox/(20240131) Hello_ World_ (FBB68535).msg",
                "SAMPLE.PST/Inbox/Projects_ 2024/(20240201) No Subject (374DAF87).msg"
            }, Files("msg"));
            // In both formats, FBB68535 is the earlier, 9:15 message.
            using (var message = new MsgReader.Outlook.Storage.Message(Path.Combine(_output, "SAMPLE.PST", "Inbox", "(20240131) Hello_ World_ (FBB68535).msg")))
            {
                Assert.Equal("Hello: World?", message.Subject);
                Assert.Equal("First greeting", message.BodyText.Trim());
            }
        }

        [Fact]
        public void CsvListExpandsEachPstAndCountsTheMissingOne()
        {
            var list = Path.Combine(_source, "ARCHIVES.CSV");
            var missing = Path.Combine(_source, "missing.pst");
            // The list has a Path header line followed by one archive path per line; the second
            // path is never created.
            File.WriteAllText(list, "Path\n" + WriteSample("first.pst") + "\n" + missing + "\n");

            var output = Run(list, _output, "eml");

            Assert.Contains(missing + " : Source file does not exist " + missing + "\n", output);
            // The missing entry counts as one error, while the other archive still yields all
            // three messages.
            Assert.EndsWith("Errors encountered, please check log file.\n Total errors: 1\n", output);
            Assert.Equal(3, Files("eml").Count(f => f.StartsWith("first.pst/")));
            Assert.False(Directory.Exists(Path.Combine(_output, "missing.pst")));
        }

        [Theory]
        [InlineData("args", "Usage:\nDiscoveryCenterExpander.Console.exe <PST or CSV file> <output location> <eml|msg>\n")]
        [InlineData("source", "Source file does not exist - {source}\n")]
        [InlineData("folder", "Invalid destination folder - {folder}\n")]
        [InlineData("format", "Invalid output format - pdf\n")]
        public void ConsoleChecksItsArguments(string fault, string expected)
        {
            var source = WriteSample("sample.pst");
            var missingSource = Path.Combine(_source, "none.pst");
            var missingFolder = Path.Combine(_folder, "none");
            string[] args;
            switch (fault)
            {
                case "args": args = new[] { source, _output }; break;
                case "source": args = new[] { missingSource, _output, "eml" }; break;
                case "folder": args = new[] { source, missingFolder, "eml" }; break;
                default: args = new[] { source, _output, "pdf" }; break;
            }

            var output = Run(args);

            // The placeholders are replaced with the actual temp paths, which differ for each test
            // instance.
            Assert.Equal(expected.Replace("{source}", missingSource).Replace("{folder}", missingFolder), output);
            // No faulty call may leave anything in the output folder, not even the log file that a
            // successful run writes.
            Assert.Empty(Directory.GetFileSystemEntries(_output));
        }
    }
}
