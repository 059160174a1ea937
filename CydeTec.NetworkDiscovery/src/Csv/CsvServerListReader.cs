/*
 * Loads the server list from a CSV file into NetworkLocation objects. ReadServersFromFile first
 * runs ValidateFile, which checks existence and then extension. It turns any rejection or read
 * failure into a NetworkDiscoveryException. ServersMapper tells CsvHelper which header column
 * feeds the Location property.
 */
using CydeTec.NetworkDiscovery.Model;
using CsvHelper;
using CsvHelper.Configuration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CydeTec.NetworkDiscovery.Csv
{
    public interface IServerListReader
    {
        IEnumerable<NetworkLocation> ReadServersFromFile(string filePath);
    }

    public class CsvServerListReader : IServerListReader
    {
        private const string CsvFileExtension = ".csv";
        /// <summary>
        /// Matched against exception text in the catch below to tell a file held open elsewhere
        /// apart from other read errors.
        /// </summary>
        private const string PartialFileLockedMessage = "because it is being used by another process";

        public IEnumerable<NetworkLocation> ReadServersFromFile(string filePath)
        {
            string message;
            var validFile = ValidateFile(filePath, out message);

            if (!validFile)
            {
                throw new NetworkDiscoveryException(message);
            }

            try
            {
                using (var fileReader = File.OpenText(filePath))
                {
                    var csvReader = new CsvReader(fileReader);
                    // Strips surrounding spaces from each field, so " server1 " is stored as
                    // "server1".
                    csvReader.Configuration.TrimOptions = TrimOptions.Trim;
                    csvReader.Configuration.RegisterClassMap<ServersMapper>();
                    // CsvHelper's GetRecords is lazy, so ToList reads every row while the file is
                    // still open, before the using block disposes the reader.
                    return csvReader.GetRecords<NetworkLocation>().ToList();
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains(PartialFileLockedMessage))
                {
                    throw new NetworkDiscoveryException(Messages.InputCsvLockedError, ex);
                }

                // Every other failure becomes the generic unreadable-CSV error, with the original
                // exception kept as the inner exception.
                throw new NetworkDiscoveryException(Messages.CannotReadCsvError, ex);
            }
        }

        /// <summary>
        /// Returns false with a Messages text when the path is absent or is not a .csv file.
        /// Existence is checked first, so a missing file never reports a format error.
        /// </summary>
        private bool ValidateFile(string path, out string message)
        {
            message = string.Empty;
            var exists = File.Exists(path);

            if (!exists)
            {
                message = Messages.FilePathDoesNotExist;
                return false;
            }

            try
            {
                var extension = Path.GetExtension(path);

                // Ordinal, case-sensitive comparison: "list.csv" passes, while "list.CSV" is
                // rejected.
                if (!extension.Equals(CsvFileExtension))
                {
                    message = Messages.FilePathIncorrectFormat;
                    return false;
                }
            }
            catch (ArgumentException)
            {
                message = Messages.FilePathIncorrectFormat;
                return false;
            }

            return true;
        }
    }

    public sealed class ServersMapper : ClassMap<NetworkLocation>
    {
        public ServersMapper()
        {
            // A header spelled in any one of these three ways maps to Location.
            Map(m => m.Location).Name("Location", "location", "LOCATION");
        }
    }
}
