/*
 * Runs every XML query definition in the query folder against every database source and writes the
 * results as CSV. In per-source mode each query's rows go straight to a file named for instance,
 * database and query. In aggregate mode each query runs on all sources, its rows collect in
 * _aggregatedOutput under one header with instance and database columns, and one file is written
 * per query. A failed execution becomes an Error row, but an invalid definition throws.
 * Credentials come from the source, then from the global arguments, then integrated security.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CydeTec.DiscoveryCenterDataAggregator.Model;
using CydeTec.DiscoveryCenterDataAggregator.XML;

namespace CydeTec.DiscoveryCenterDataAggregator.Queries
{
    public class QueryEngine
    {
        private readonly IEnumerable<DatabaseConnectionSource> _databaseConnectionSources;
        private readonly string _queryFileLocation;
        private readonly string _outputFileLocation;
        private readonly bool _outputToConsole;
        private readonly string _sqlUser;
        private readonly string _sqlPassword;
        private readonly bool _aggregateOutput;
        /// <summary>
        /// Holds the CSV text for the current query in aggregate mode; RunQueries empties it for
        /// each query file, and OutputResults appends to it once for each source.
        /// </summary>
        private string _aggregatedOutput;

        public QueryEngine(IEnumerable<DatabaseConnectionSource> databaseConnectionSources, Arguments options)
        {
            _databaseConnectionSources = databaseConnectionSources;
            _queryFileLocation = options.QueryFilePath;
            _outputFileLocation = options.OutputFilePath;
            _sqlUser = options.SqlUser;
            _sqlPassword = options.SqlPassword;
            _aggregateOutput = options.AggregateResults;
        }

        public void RunQueries()
        {
            if (!Directory.Exists(_outputFileLocation))
            {
                throw new ApplicationException($"Specified output folder ({_outputFileLocation}) does not exist");
            }


            if (_aggregateOutput)
            {
                // Loop through all queries to run first, so aggregate results are complete before being written to file
                foreach (string file in Directory.GetFiles(_queryFileLocation).Where(x => x.EndsWith("xml")))
                {
                    // An empty buffer tells OutputResults that the next result set is this query's
                    // first and should supply the header.
                    _aggregatedOutput = string.Empty;
                    CustomQuery query = GetQuery(file);

                    foreach (DatabaseConnectionSource db in _databaseConnectionSources)
                    {
                        // ExecuteQuery replaces the shared query's parameters with each source's
                        // values, so the file name below is built from the last source's
                        // parameters.
                        ExecuteQuery(db, query, db.ParameterDictionary);
                    }

                    // A null connection leaves instance and database out of the name, giving one
                    // file per query; append mode adds to any existing file of that name.
                    using (StreamWriter writer = new StreamWriter(GetOutputFileName(query, null), true))
                    {
                        writer.Write(_aggregatedOutput);
                    }
                }
            }
            else
            {
                // Loop through all queries per SQL instance
                foreach (DatabaseConnectionSource db in _databaseConnectionSources)
                {
                    ExecuteQueries(db, db.ParameterDictionary);
                }
            }
        }

        private void ExecuteQueries(DatabaseConnectionSource dbConnectionSource, Dictionary<string, string> parameterDictionary)
        {
            foreach (string file in Directory.GetFiles(_queryFileLocation).Where(x => x.EndsWith("xml")))
            {
                ExecuteQuery(dbConnectionSource, GetQuery(file), parameterDictionary);
            }
        }

        private void ExecuteQuery(DatabaseConnectionSource dbConnectionSource, CustomQuery query, Dictionary<string, string> parameterDictionary)
        {
            // Validity is checked before the parameters are replaced; an invalid or corrupt
            // definition throws past the catch below and stops the whole run.
            if (!query.IsValid())
            {
                throw new Exception(string.Format("Cannot execute invalid custom query definition: {0}", query.Id));
            }

            // The source's dictionary replaces the parameters read from XML, and each key becomes
            // the SQL parameter name.
            query.QueryParameters = MapQueryParameters(parameterDictionary);
            var repository = new QueryRepository();

            var conn = new SqlConnection(GetConnectionString(dbConnectionSource));

            IEnumerable<IEnumerable<string>> results;
            try
            {
                Console.WriteLine("Executing query '" + query.Name + "' on " + conn.DataSource + ":" + conn.Database + "...");
                // Map is an iterator, so rows are read only when OutputResults enumerates them,
                // and errors while reading rows are not caught here.
                results = repository.Execute(query, conn);
            }
            catch (Exception ex)
            {
                string errorMessage = "Error executing query '" + query.Name + "' on " + dbConnectionSource.DatabaseInstance + ":" + dbConnectionSource.DatabaseName + " [" + ex.Message + "]";
                // A failure becomes a two-row result, header Error followed by the message, so it
                // is written like any other result.
                results = new List<string>[]
                {
                    new List<string> {"Error"},
                    new List<string> {errorMessage}
                };
                Console.WriteLine(errorMessage);
            }
            OutputResults(conn, query, results);
        }

        /// <summary>
        /// Description is set to the key so each parameter passes QueryParameter.IsValid whenever
        /// the key isn't blank; an empty dictionary sends no parameters.
        /// </summary>
        private List<QueryParameter> MapQueryParameters(Dictionary<string,string> parameterDictionary)
        {
            var output = new List<QueryParameter>();

            foreach (var keyValuePair in parameterDictionary)
            {
                QueryParameter parameter = new QueryParameter
                {
                    Name = keyValuePair.Key,
                    Description = keyValuePair.Key,
                    Value = keyValuePair.Value
                };

                output.Add(parameter);
            }

            return output;
        }

        private void OutputResults(SqlConnection sqlConnection, CustomQuery query, IEnumerable<IEnumerable<string>> results)
        {
            if (_aggregateOutput)
            {
                // Skip the first row as this is just the header which we don't need for aggregate results
                bool isFirstRow = true;
                foreach (IEnumerable<string> set in results)
                {
                    // Each cell is escaped and followed by a comma, and the comma after the last cell
                    // is then removed. For example, a and b,c give a,"b,c"; a and an empty cell give a,.
                    string thisLine = set.Aggregate(string.Empty, (current, column) => current + EscapeCsvValue(column) + ",");
                    thisLine = thisLine.Remove(thisLine.Length - 1);

                    // Manually add header
                    if (string.IsNullOrEmpty(_aggregatedOutput))
                    {
                        // Only the first set of each query becomes the header, prefixed with the
                        // two extra columns. With sources A then B you get A's header, A's rows,
                        // then B's rows, because B's header is its first row and is dropped. If A
                        // failed, the header reads SQL Instance,Database,Error.
                        thisLine = "SQL Instance,Database," + thisLine;

                        if (_outputToConsole)
                        {
                            Console.WriteLine(thisLine);
                        }

                        _aggregatedOutput += thisLine + "\n";
                    }
                    else if (!isFirstRow)
                    {
                        // Data rows get the instance and database in front, so row 5,x from SRV
                        // and Db becomes SRV,Db,5,x.
                        thisLine = sqlConnection.DataSource + "," + sqlConnection.Database + "," + thisLine;

                        if (_outputToConsole)
                        {
                            Console.WriteLine(thisLine);
                        }

                        _aggregatedOutput += thisLine + "\n";
                    }

                    // Cleared after the first set whether or not that set was written, so each
                    // later set in this call counts as a data row.
                    isFirstRow = false;
                }
            }
            else
            {
                // Write to file
                using (StreamWriter file = new StreamWriter(GetOutputFileName(query, sqlConnection), true))
                {
                    foreach (var set in results)
                    {
                        string thisLine = set.Aggregate(string.Empty, (current, column) => current + EscapeCsvValue(column) + ",");

                        if (_outputToConsole)
                        {
                            Console.WriteLine(thisLine.Remove(thisLine.Length - 1));
                        }

                        file.WriteLine(thisLine.Remove(thisLine.Length - 1));
                    }
                }
            }
        }

        private string GetOutputFileName(CustomQuery query, SqlConnection sqlConnection)
        {
            string timestamp = DateTime.UtcNow.ToString("yyyy-MM-ddTHH-mm-ss");
            QueryParameter dateParameter = query.QueryParameters.FirstOrDefault(p => p.Name.Equals("@dateFieldName"));
            string dateFilter = dateParameter != null && query.SqlQuery.Contains("@dateFieldName") ? "-" + dateParameter.Value : string.Empty;

            string instanceFilter = "";
            if (sqlConnection != null)
            {
                // Slashes in the instance name become underscores so a named instance doesn't
                // become a subfolder.
                instanceFilter = Regex.Replace(sqlConnection.DataSource, @"[\\/]", "_") + "-" + sqlConnection.Database + "-";
            }
            return _outputFileLocation + "\\" + instanceFilter + query.Name + dateFilter + " " + timestamp + ".csv";
        }

        /// <summary>
        /// Values containing a comma, quote or line break are quoted with inner quotes doubled, so
        /// say "hi" becomes "say ""hi"""; other values pass unchanged.
        /// </summary>
        private string EscapeCsvValue(string columnValue)
        {
            if (columnValue.Contains(",") || columnValue.Contains("\"") || columnValue.Contains("\n") || columnValue.Contains("\r"))
            {
                var escapedValue = columnValue.Replace("\"", "\"\"");
                return "\"" + escapedValue + "\"";
            }
            return columnValue;
        }

        /// <summary>
        /// The Id is the file name with its extension. Any deserialization failure returns a
        /// placeholder that then fails IsValid; a file that can't be opened throws.
        /// </summary>
        private static CustomQuery GetQuery(string file)
        {
            using (FileStream fileStream = File.OpenRead(file))
            {
                string id = Path.GetFileName(file);
                try
                {
                    var customQuery = XmlReader.Read<CustomQuery>(fileStream);
                    customQuery.Id = id;
                    return customQuery;
                }
                catch
                {
                    return new CustomQuery
                    {
                        Id = id,
                        IsCorrupt = true
                    };
                }
            }
        }

        /// <summary>
        /// The source's own user name is used first, then the global SQL user, and integrated
        /// security applies when neither is set.
        /// </summary>
        private string GetConnectionString(DatabaseConnectionSource databaseConnectionSource)
        {
            var connBuilder = new SqlConnectionStringBuilder
            {
                DataSource = databaseConnectionSource.DatabaseInstance,
                InitialCatalog = databaseConnectionSource.DatabaseName
            };

            // Return connection string using SQL Authentication
            if (!string.IsNullOrEmpty(databaseConnectionSource.SqlUserName))
            {
                connBuilder.UserID = databaseConnectionSource.SqlUserName;
                connBuilder.Password = databaseConnectionSource.SqlPassword;
            }
            else if (string.IsNullOrEmpty(_sqlUser))
            {
                // Return connection string using Integrated Authentication
                connBuilder.IntegratedSecurity = true;
            }
            else
            {
                // Return connection string using global SQL Authentication
                connBuilder.UserID = _sqlUser;
                connBuilder.Password = _sqlPassword;
            }

            return connBuilder.ConnectionString;
        }
    }
}
