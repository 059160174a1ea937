/*
 * Runs the aggregator executable under Mono against a local SQL Server test server shared by the
 * whole class, in a fresh working folder for each test. Each test writes an input CSV of instances
 * and databases plus query XML files, runs the program, then checks the console text and reads
 * output CSVs back by name prefix. Covered are per-database mode, with one file per query and
 * database, and aggregate mode, with one file per query and source columns. Also covered are error
 * rows for a failing database, input validation, the @dateFieldName file-name suffix and the
 * @paths table parameter.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CydeTec.ConnectorsFramework;
using Xunit;

namespace CydeTec.DiscoveryCenterDataAggregator.Tests
{
    /// <summary>
    /// Runs the aggregator exe under Mono, as a user does, against the SQL Server stand-in.
    /// </summary>
    public class AggregatorTests : IClassFixture<SqlServerFixture>, IDisposable
    {
        /// <summary>
        /// Region is bound from the CSV column of the same name, and ORDER BY Name fixes the row
        /// order, so in SalesDb "plain" comes before "x,y".
        /// </summary>
        private const string NamesQuery =
            "<CustomQuery Name=\"Names\" Description=\"Names and values\"><SqlQuery>" +
            "SELECT Name, Value FROM dbo.Stats WHERE Region = @Region ORDER BY Name</SqlQuery></CustomQuery>";

        /// <summary>
        /// Counts every Stats row whatever the region: 3 in SalesDb and 2 in HrDb.
        /// </summary>
        private const string CountQuery =
            "<CustomQuery Name=\"Count\" Description=\"Row count\"><SqlQuery>" +
            "SELECT COUNT(*) AS Total FROM Stats</SqlQuery></CustomQuery>";

        /// <summary>The StringTable table exists in SalesDb only.</summary>
        private const string TypeTableQuery =
            "<CustomQuery Name=\"Names\" Description=\"Type table rows\"><SqlQuery>" +
            "SELECT COUNT(*) AS Total FROM StringTable</SqlQuery></CustomQuery>";

        private readonly SqlServerFixture _server;
        private readonly string _work;

        public AggregatorTests(SqlServerFixture server)
        {
            _server = server;
            // Each test works in its own folder under the fixture's folder, and the Queries and
            // Output subfolders are the ones the program uses when no folders are given.
            _work = Path.Combine(server.Folder, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(_work, "Queries"));
            Directory.CreateDirectory(Path.Combine(_work, "Output"));
        }

        public void Dispose()
        {
            Directory.Delete(_work, true);
        }

        [Fact]
        public void PerDatabaseModeWritesOneFilePerQueryAndDatabase()
        {
            // Extra columns such as Region become query parameters. The padded " EU " still
            // selects SalesDb's EU rows, so the value is trimmed before binding.
            WriteCsv("Instance,Database,SqlUserName,SqlUserPassword,Region",
                $"\"{_server.Instance}\",SalesDb,sa,Secret1, EU ",
                $"\"{_server.Instance}\",HrDb,reader,Pass2,EU");
            WriteQuery("Names.xml", NamesQuery);
            WriteQuery("Count.xml", CountQuery);

            string output = Run("dbs.csv");

            Assert.Contains($"Executing query 'Names' on {_server.Instance}:HrDb...", output);
            // Two databases times two queries gives four files.
            Assert.Equal(4, Directory.GetFiles(Path.Combine(_work, "Output")).Length);
            // The NULL Value becomes an empty field, "x,y" is quoted for its comma, and the quotes
            // in say "hi" are doubled inside a quoted field. The trailing space in each prefix
            // separates the name from the timestamp.
            Assert.Equal("Name,Value\nplain,\n\"x,y\",\"say \"\"hi\"\"\"\n", ReadOutput($"{_server.Instance}-SalesDb-Names "));
            Assert.Equal("Name,Value\nstaff,42\n", ReadOutput($"{_server.Instance}-HrDb-Names "));
            Assert.Equal("Total\n3\n", ReadOutput($"{_server.Instance}-SalesDb-Count "));
            Assert.Equal("Total\n2\n", ReadOutput($"{_server.Instance}-HrDb-Count "));
        }

        [Fact]
        public void AggregateModeWritesOneFilePerQueryWithRowsPrefixedBySource()
        {
            WriteCsv("Instance,Database,Region",
                $"\"{_server.Instance}\",SalesDb,EU",
                $"\"{_server.Instance}\",HrDb,EU");
            WriteQuery("Names.xml", NamesQuery);

            // The arguments are the input CSV, the queries folder, the output folder, TRUE for
            // aggregate mode, then the SQL user name and password, which serve every row because
            // the CSV has no credential columns.
            Run("dbs.csv", "Queries", "Output", "TRUE", "sa", "Secret1");

            Assert.Single(Directory.GetFiles(Path.Combine(_work, "Output")));
            // Each row starts with the instance and database it came from, and rows follow the
            // CSV's database order.
            Assert.Equal(
                "SQL Instance,Database,Name,Value\n" +
                $"{_server.Instance},SalesDb,plain,\n" +
                $"{_server.Instance},SalesDb,\"x,y\",\"say \"\"hi\"\"\"\n" +
                $"{_server.Instance},HrDb,staff,42\n",
                ReadOutput("Names "));
        }

        /// <summary>
        /// In the first case HrDb is reached with a wrong password and the login fails. In the
        /// second the login works, but HrDb has no StringTable while SalesDb has an empty one and
        /// returns 0. Both queries are named Names, so both cases produce Names files.
        /// </summary>
        [Theory]
        [InlineData("HrDb", "wrong", NamesQuery, "Login failed for user 'sa'.", "Name,Value\nplain,\n")]
        [InlineData("HrDb", "Secret1", TypeTableQuery, "no such table: StringTable", "Total\n0\n")]
        public void FailureOnOneDatabaseGivesAnErrorRowAndTheOthersStillRun(string database, string password, string query, string message, string salesOutput)
        {
            // The failing database is listed first, so the test also shows that an error does not
            // stop the row after it.
            WriteCsv("Instance,Database,SqlUserName,SqlUserPassword,Region",
                $"\"{_server.Instance}\",{database},sa,{password},EU",
                $"\"{_server.Instance}\",SalesDb,sa,Secret1,EU");
            WriteQuery("Names.xml", query);

            string output = Run("dbs.csv");

            string error = $"Error executing query 'Names' on {_server.Instance}:{database} [";
            Assert.Contains(error, output);
            Assert.Contains(message, output);
            string failed = ReadOutput($"{_server.Instance}-{database}-Names ");
            // The failed database still gets its own file, with a single Error column whose quoted
            // value begins with the console message.
            Assert.StartsWith("Error\n\"" + error, failed);
            Assert.Contains(message, failed);
            Assert.StartsWith(salesOutput, ReadOutput($"{_server.Instance}-SalesDb-Names "));
        }

        /// <summary>
        /// Every case sets up all inputs and expects only the message for its own bad input. That
        /// message must open the console output, and Output must stay empty. UP.CSV has the same
        /// content but an upper-case extension. Broken's root element is Query, not CustomQuery,
        /// and Incomplete's definition has no SqlQuery.
        /// </summary>
        [Theory]
        [InlineData("", "Error reading command line arguments: Please enter required parameters:\r\n 1) Location of input CSV file (Required)")]
        [InlineData("missing.csv", "Error reading CSV input: Cannot find file 'missing.csv'")]
        [InlineData("UP.CSV", "Error reading CSV input: Input file must have a '.csv' file extension")]
        [InlineData("dbs.csv Queries NoOut", "Error running query: Specified output folder (NoOut) does not exist")]
        [InlineData("dbs.csv Broken", "Error running query: Cannot execute invalid custom query definition: Bad.xml")]
        [InlineData("dbs.csv Incomplete", "Error running query: Cannot execute invalid custom query definition: NoSql.xml")]
        public void InvalidInputIsReportedAndNothingIsWritten(string arguments, string message)
        {
            WriteCsv("Instance,Database,SqlUserName,SqlUserPassword", $"\"{_server.Instance}\",SalesDb,sa,Secret1");
            File.Copy(Path.Combine(_work, "dbs.csv"), Path.Combine(_work, "UP.CSV"));
            WriteQuery("Names.xml", NamesQuery);
            Directory.CreateDirectory(Path.Combine(_work, "Broken"));
            File.WriteAllText(Path.Combine(_work, "Broken", "Bad.xml"), "<Query Name=\"x\"><SqlQuery>SELECT 1</SqlQuery></Query>");
            Directory.CreateDirectory(Path.Combine(_work, "Incomplete"));
            File.WriteAllText(Path.Combine(_work, "Incomplete", "NoSql.xml"), "<CustomQuery Name=\"x\" Description=\"d\"/>");

            // Splitting on spaces with empty entries removed turns the empty case into no
            // arguments at all.
            string output = Run(arguments.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));

            Assert.StartsWith(message, output);
            Assert.Empty(Directory.GetFiles(Path.Combine(_work, "Output")));
        }

        [Theory]
        [InlineData("SELECT Name FROM Stats WHERE Region = @Region -- by @dateFieldName", "Names-CreatedDate ")]
        [InlineData("SELECT Name FROM Stats WHERE Region = @Region", "Names ")]
        public void DateFieldNameSuffixesTheFileNameOnlyWhenTheSqlUsesIt(string sql, string fileName)
        {
            // The @dateFieldName column supplies the suffix value, and Region US picks HrDb's
            // contractors row.
            WriteCsv("Instance,Database,SqlUserName,SqlUserPassword,@dateFieldName,Region",
                $"\"{_server.Instance}\",HrDb,sa,Secret1,CreatedDate,US");
            WriteQuery("Names.xml", $"<CustomQuery Name=\"Names\" Description=\"d\"><SqlQuery>{sql}</SqlQuery></CustomQuery>");

            Run("dbs.csv");

            Assert.Equal("Name\ncontractors\n", ReadOutput($"{_server.Instance}-HrDb-{fileName}"));
        }

        [Fact]
        public void PathsColumnIsSentAsATableOfSplitFolderPaths()
        {
            // The @paths value holds two URIs separated by |.
            WriteCsv("Instance,Database,SqlUserName,SqlUserPassword,@paths",
                $"\"{_server.Instance}\",SalesDb,sa,Secret1,file://fs01/share/docs|file://fs02/data");
            WriteQuery("Paths.xml", "<CustomQuery Name=\"Paths\" Description=\"d\"><SqlQuery>SELECT Value FROM @paths</SqlQuery></CustomQuery>");

            Run("dbs.csv");

            // Each URI becomes one row whose Value is its UriUtilities.SplitFolderPath parts
            // joined with |, so the expected text is built with the same helper.
            string expected = string.Join("|", UriUtilities.SplitFolderPath(new Uri("file://fs01/share/docs"))) + "\n"
                + string.Join("|", UriUtilities.SplitFolderPath(new Uri("file://fs02/data"))) + "\n";
            Assert.Equal("Value\n" + expected, ReadOutput($"{_server.Instance}-SalesDb-Paths "));
        }

        private void WriteCsv(params string[] lines)
        {
            // Lines end with \n only, and the last line is terminated too.
            File.WriteAllText(Path.Combine(_work, "dbs.csv"), string.Join("\n", lines) + "\n");
        }

        private void WriteQuery(string name, string xml)
        {
            File.WriteAllText(Path.Combine(_work, "Queries", name), xml);
        }

        /// <summary>The one output file whose name starts with the prefix and then has the timestamp.</summary>
        private string ReadOutput(string prefix)
        {
            // Only names that are the prefix plus exactly 23 more characters count, so a longer
            // name that merely starts with the prefix is left out. Exactly one such file must
            // exist.
            var files = Directory.GetFiles(Path.Combine(_work, "Output"), "*.csv")
                .Where(f => Path.GetFileName(f).StartsWith(prefix) && Path.GetFileName(f).Length == prefix.Length + 23)
                .ToList();
            Assert.Single(files);
            return File.ReadAllText(files[0]);
        }

        private string Run(params string[] args)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CydeTec.DiscoveryCenterDataAggregator.exe");
            // Each argument is wrapped in quotes, so an empty value or one with spaces still
            // reaches the program as one argument.
            var start = new ProcessStartInfo("mono", $"\"{exe}\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = _work
            };
            // MONO_IOMAP=all makes Mono resolve file paths case-insensitively and accept backslash
            // separators.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";

            using (var process = Process.Start(start))
            {
                // Closing standard input ends any wait for a key press at the end of the run.
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(120000));
                // Exit code 0 is required even in the error cases, which are reported on the
                // console.
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }
    }
}
