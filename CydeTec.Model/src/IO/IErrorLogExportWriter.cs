using CydeTec.Core.Auditing;
using System;
using System.Collections.Generic;
using System.IO;

namespace CydeTec.Model.IO
{
    /// <summary>
    /// Writes error log entries in the format of the writer that implements it.
    /// </summary>
    public interface IErrorLogExportWriter
    {
        /// <summary>
        /// Export error log data
        /// </summary>
        /// <param name="data">Error log entries, store into store, to be exported</param>
        /// <param name="outputStream">Stream of the exported file.</param>
        /// <param name="pathFormatter">For local files store two different paths: case sensitive and case insensitive</param>
        void WriteOutput(
               IEnumerable<ErrorLogEntry> data,
               Stream outputStream,
               Func<string, string, string> pathFormatter);
    }
}
