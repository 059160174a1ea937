/*
 * Exception type for failures reading the CSV input; Main catches it separately and reports it as
 * a CSV error.
 */
using System;

namespace CydeTec.DiscoveryCenterDataAggregator.CSV
{
    public class CsvReadException : Exception
    {
        public CsvReadException(string message) : base(message)
        {
        }

        public CsvReadException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
