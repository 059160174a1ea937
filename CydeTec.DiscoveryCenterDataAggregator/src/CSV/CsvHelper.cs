/*
 * Reads a CSV file of database connection sources into DatabaseConnectionSource objects.
 * ReadDataSources first calls ValidateFile to check that the file exists and has the right
 * extension, then opens the file. It reads the header row once to learn which columns hold
 * credentials and which hold named parameters. Each later row becomes a source whose
 * ParameterDictionary maps those header names to that row's values. Errors raised while reading
 * are wrapped in CsvReadException, while ValidateFile throws its own before the read starts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CydeTec.DiscoveryCenterDataAggregator.Model;

namespace CydeTec.DiscoveryCenterDataAggregator.CSV
{
    static class CsvHelper
    {
        private const string CsvFileExtension = ".csv";
        /// <summary>
        /// Matched as a substring of the exception message rather than by exception type.
        /// </summary>
        private const string PartialFileLockedMessage = "because it is being used by another process";
        /// <summary>
        /// Both credential header names are compared ignoring case, after the trimming set on the
        /// reader.
        /// </summary>
        private const string SqlUserParameterName = "SqlUserName";
        private const string SqlPasswordParameterName = "SqlUserPassword";
            
        /// <summary>
        /// The first row is the header. The first two columns are the instance and the database,
        /// and any columns after them are treated as credentials or parameters.
        /// </summary>
        public static IEnumerable<DatabaseConnectionSource> ReadDataSources(string path)
        {
            // Runs outside the try, so its CsvReadException reaches the caller unwrapped.
            ValidateFile(path);

            try
            {
                var databaseSources = new List<DatabaseConnectionSource>();
                using (StreamReader inputFile = File.OpenText(path))
                {
                    var csv = new global::CsvHelper.CsvReader(inputFile);
                    // Trimming means a header such as " SqlUserName " still matches the credential
                    // names.
                    csv.Configuration.TrimOptions = global::CsvHelper.Configuration.TrimOptions.Trim;                    

                    // Position of the first parameter column. It grows by one for each credential
                    // header found.
                    int firstParameterColumn = 2;
                    bool useSqlAuthentication = false;
                    int index = 0;
                    // Shared cursor: it walks the header cells once, then is reset for each data
                    // row.
                    int columnIndex = firstParameterColumn;
                    var parameterNames = new List<string>();

                    // A file with only a header, or no rows at all, yields an empty list.
                    while (csv.Read())
                    {
                        // The reader has no separate header mode, so the first row is told apart
                        // by this counter.
                        if (index == 0)
                        {
                            // Get parameters if they exist
                            while (csv.TryGetField(columnIndex, out string columnField))
                            {
                                // Read SQL Username and Password fields
                                if (string.Equals(columnField, SqlUserParameterName, StringComparison.InvariantCultureIgnoreCase) ||
                                    string.Equals(columnField, SqlPasswordParameterName, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    useSqlAuthentication = true;
                                    // For example, a header of
                                    // Instance,Db,SqlUserName,SqlUserPassword,@dateFieldName
                                    // leaves firstParameterColumn at 4 and parameterNames as
                                    // [@dateFieldName].
                                    firstParameterColumn++;
                                }
                                else
                                {
                                    parameterNames.Add(columnField);
                                }
                                columnIndex++;
                            }
                        }
                        else
                        {
                            // Row is a data row
                            DatabaseConnectionSource dbParams = new DatabaseConnectionSource
                            {
                                DatabaseInstance = csv.GetField<string>(0),
                                DatabaseName = csv.GetField<string>(1),
                                SqlUserName = useSqlAuthentication ? csv.GetField<string>(2) : null,
                                SqlPassword = useSqlAuthentication ? csv.GetField<string>(3) : null,
                                ParameterDictionary = new Dictionary<string, string>()
                            };

                            if (parameterNames.Any())
                            {
                                // Parameter values start after any credential columns, so their
                                // positions are counted from firstParameterColumn and not from the
                                // header cell index.
                                columnIndex = firstParameterColumn;

                                // Parameters are paired with cells by position, in header order.
                                // With the example header, column 4 of each row becomes the
                                // @dateFieldName value.
                                foreach (var parameterName in parameterNames)
                                {
                                    // A duplicate header name makes Add throw, which surfaces as a
                                    // CsvReadException.
                                    dbParams.ParameterDictionary.Add(parameterName, csv.GetField<string>(columnIndex));
                                    columnIndex++;
                                }
                            }

                            databaseSources.Add(dbParams);
                        }

                        index++;
                    }

                    // Returning inside the using disposes the reader once the list is complete.
                    return databaseSources;
                }
            }
            catch (Exception ex)
            {
                // A file lock is recognised only by the English wording of the IO error message.
                if (ex.Message.Contains(PartialFileLockedMessage))
                {
                    // The original exception is kept as the inner exception.
                    throw new CsvReadException("The input csv file is currently locked by another process", ex);
                }
                throw new CsvReadException("Something went wrong reading the file '" + path + "'", ex);
            }
        }

        private static void ValidateFile(string path)
        {
            if (!File.Exists(path))
            {
                throw new CsvReadException("Cannot find file '" + path + "'");
            }

            // Path.GetExtension can throw ArgumentException for a path it cannot parse, and that
            // case is reported as a missing file.
            try
            {
                var extension = Path.GetExtension(path);
                // The extension check is case-sensitive, so a file named .CSV is rejected.
                if (string.IsNullOrEmpty(extension) || !extension.Equals(CsvFileExtension))
                {
                    throw new CsvReadException("Input file must have a '" + CsvFileExtension + "' file extension");
                }
            }
            catch (ArgumentException)
            {
                throw new CsvReadException("Cannot find file '" + path + "'");
            }
        }
    }
}
