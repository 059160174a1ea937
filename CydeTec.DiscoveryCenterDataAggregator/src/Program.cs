/*
 * Entry point: parses the arguments, loads the data sources from the CSV, then runs the queries.
 * Failures are written to the console by kind (argument, CSV, or anything else) instead of being
 * rethrown, so the process ends after reporting.
 */
using System;

using CydeTec.DiscoveryCenterDataAggregator.CSV;
using CydeTec.DiscoveryCenterDataAggregator.Model;
using CydeTec.DiscoveryCenterDataAggregator.Queries;

namespace CydeTec.DiscoveryCenterDataAggregator
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            try
            {
                var arguments = args.ParseArguments();
                var queryEngine = new QueryEngine(CSV.CsvHelper.ReadDataSources(arguments.DatabaseLocationCsvPath), arguments);
                queryEngine.RunQueries();
            }
            catch (ArgumentException ex)
            {
                Console.WriteLine("Error reading command line arguments: " + ex.Message);
            }
            catch (CsvReadException ex)
            {
                Console.WriteLine("Error reading CSV input: " + ex.Message);
            }
            catch (Exception ex)
            {
                // Invalid query definitions and a missing output folder end up here, as do other
                // errors thrown outside ExecuteQuery's own catch.
                Console.WriteLine("Error running query: " + ex.Message);
            }
        }
    }
}
