using System;

namespace CydeTec.Core.Auditing
{
    /// <summary>
    /// One audit record of a process: what was done (Data), by whom and when (UTC).
    /// </summary>
    /// <typeparam name="T">The record type, e.g. an action or metadata import audit entry.</typeparam>
    public class AuditLogEntry<T> where T : class
    {
        public AuditLogEntry(T data, string username, DateTime timestamp)
        {
            Data = data;
            Username = username;
            Timestamp = timestamp;
        }

        public T Data { get; private set; }

        public string Username { get; private set; }

        /// <summary>
        /// UTC; readers convert it with ToLocalTime.
        /// </summary>
        public DateTime Timestamp { get; private set; }
    }
}
