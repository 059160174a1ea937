/*
 * Carries one metadata field read from a file: its name, an optional original name, its values as
 * a sequence of strings, and a type string.
 */
using System.Collections.Generic;

namespace CydeTec.ConnectorsFramework
{
    public class FileMetadataValue
    {
        /// <summary>
        /// Leaves OriginalField null; callers set it separately when needed.
        /// </summary>
        public FileMetadataValue(string name, IEnumerable<string> value, string type)
        {
            Field = name;
            Value = value;
            Type = type;
        }

        public FileMetadataValue()
        {
        }

        public string OriginalField { get; set; }

        public string Field { get; set; }

        public IEnumerable<string> Value { get; set; }

        public string Type { get; set; }
    }
}
