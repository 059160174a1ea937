using System;

namespace CydeTec.Core.Auditing
{
    /// <summary>
    /// One error recorded while a process ran, against the resource id it concerns (if any).
    /// </summary>
    public class ErrorLogEntry
    {
        /// <summary>
        /// Stamps the entry with the current UTC time.
        /// </summary>
        public ErrorLogEntry(string error, int? rid)
        {
            Error = error;
            Rid = rid;
            UtcDate = SystemTime.GetUtcNow();
        }

        public string Error { get; private set; }

        /// <summary>
        /// The resource the error concerns; null when it concerns none.
        /// </summary>
        public int? Rid { get; private set; }

        public DateTime UtcDate { get; set; }

        /// <summary>
        /// The resource's file name, filled in when the log is read back.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// The connector of the resource, filled in when the log is read back.
        /// </summary>
        public string ConnectorName { get; set; }
    }
}
