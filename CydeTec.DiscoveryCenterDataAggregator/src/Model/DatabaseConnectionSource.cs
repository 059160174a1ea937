/*
 * One database target read from the input CSV: instance, database, optional SQL credentials, and
 * the parameter values passed to each query run against it.
 */
using System.Collections.Generic;

namespace CydeTec.DiscoveryCenterDataAggregator.Model
{
    public class DatabaseConnectionSource
    {
        public string DatabaseInstance { get; set; }
        public string DatabaseName { get; set; }
        public string SqlUserName { get; set; }
        public string SqlPassword { get; set; }
        public Dictionary<string, string> ParameterDictionary { get; set; }
    }
}
