/*
 * Turns the raw command-line array into the Arguments object that QueryEngine reads for its
 * settings. Arguments are taken by position: only the first is required, and each later one falls
 * back to a default when the array is shorter than its position. Every supplied value is trimmed
 * before use.
 */
using System;
using System.Linq;

namespace CydeTec.DiscoveryCenterDataAggregator.Model
{
    public class Arguments
    {
        public string DatabaseLocationCsvPath { get; set; }
        public string QueryFilePath { get; set; }
        public string OutputFilePath { get; set; }
        public bool AggregateResults { get; set; }
        public string SqlUser { get; set; }
        public string SqlPassword { get; set; }
    }

    internal static class ArgumentHelpers
    {
        internal static Arguments ParseArguments(this string[] args)
        {
            // An empty array throws ArgumentException, which Main reports as an argument error
            // along with this usage text.
            if (!args.Any())
            {
                throw new ArgumentException(
                    "Please enter required parameters:\r\n" +
                    " 1) Location of input CSV file (Required)\r\n" +
                    " 2) Location of folder containing query XML files (Optional - 'Queries' folder used if not supplied)\r\n" +
                    " 3) Output folder for CSV results files (Optional - defaults to 'Output')\r\n" +
                    " 4) Should results be retured in a single file? (Optional, enter 'true' to return single file, otherwise a file per query is returned)\r\n" +
                    " 5) User name for SQL authentication (Optional)\r\n" +
                    " 6) Password for SQL authentication (Optional)");
            }

            return new Arguments
            {
                DatabaseLocationCsvPath = args.First().Trim(),
                QueryFilePath = args.Length >= 2 ? args[1].Trim() : "Queries",
                OutputFilePath = args.Length >= 3 ? args[2].Trim() : "Output",
                AggregateResults = args.Length >= 4 && string.Equals(args[3].Trim(), "true", StringComparison.InvariantCultureIgnoreCase),
                SqlUser = args.Length >= 5 ? args[4].Trim() : "",
                SqlPassword = args.Length >= 6 ? args[5].Trim() : ""
            };
        }
    }
}
