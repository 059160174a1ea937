using System;
using System.Collections.Generic;
// ReSharper disable once RedundantUsingDirective
using System.Linq;

namespace CydeTec.IO.Import
{
    /// <summary>
    /// Represents common functions and fields amongst all CydeTec import reader implentations
    /// </summary>
    public class BaseImportReader
    {
        /// <summary>
        /// Maps each header name to its zero-based column. It stays null when the reader was built
        /// without headers, and GetHeaders and GetFieldIndex then throw.
        /// </summary>
        protected Dictionary<string, int> HeaderIndexDictionary;

        /// <summary>
        /// Retrieves the array of headers for the input file.
        /// </summary>
        /// <returns>An ordered array of column names</returns>
        public string[] GetHeaders()
        {
            if (HeaderIndexDictionary == null)
            {
                throw new ArgumentException("Reader was not initialised to read field headers");
            }

            // Keys come out in insertion order here, so they follow the column order.
            return HeaderIndexDictionary.Keys.ToArray();
        }

        /// <summary>
        /// Retrieves the zero based index of a column name
        /// </summary>
        /// <param name="headerName">The Column Name to lookup</param>
        /// <returns>the zer-based index</returns>
        public int GetFieldIndex(string headerName)
        {
            if (HeaderIndexDictionary == null)
            {
                throw new ArgumentException("Reader was not initialised to read field headers");
            }

            if (!HeaderIndexDictionary.ContainsKey(headerName))
            {
                throw new ArgumentException("Unknown column name");
            }

            return HeaderIndexDictionary[headerName];
        }

        /// <summary>
        /// Takes a lowercased number-format code; "m" alone also matches minutes, so the date check
        /// requires "yy" and "d" as well.
        /// </summary>
        protected static bool IsTime(string formatCode)
        {
            return formatCode.Contains("h") && formatCode.Contains("m");
        }
        protected static bool IsDate(string formatCode)
        {
            return formatCode.Contains("yy") && formatCode.Contains("m") && formatCode.Contains("d");
        }
    }
}
