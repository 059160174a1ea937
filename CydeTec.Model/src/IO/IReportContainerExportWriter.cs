using CydeTec.Model.Analysis;
using System;
using System.Collections.Generic;
using System.IO;

namespace CydeTec.Model.IO
{
    /// <summary>
    /// Writes an aggregated container list to a stream.
    /// </summary>
    public interface IReportContainerExportWriter
    {
        /// <summary>
        /// Export Report Container File List File
        /// </summary>
        /// <param name="containerList">Container list data, obtained from database store, to be exported</param>
        /// <param name="outputStream">Stream of the exported file.</param>
        /// <param name="pathFormatter">For local files store two different paths: case sensitive and case insensitive</param>
        void WriteOutput(IEnumerable<AggregatedContainer> containerList, 
                         Stream outputStream,
                         Func<string, Uri, string> pathFormatter);
    }
}
