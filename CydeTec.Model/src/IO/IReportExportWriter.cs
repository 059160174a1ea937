using CydeTec.Model.Actions;
using CydeTec.Model.Analysis;
using System;
using System.Collections.Generic;
using System.IO;

namespace CydeTec.Model.IO
{
    /// <summary>
    /// Writes a list of analysed files, keeping only the columns the filter selects.
    /// </summary>
    public interface IReportExportWriter
    {
        /// <summary>
        /// Export Files
        /// </summary>
        /// <param name="columnFilter">Filter option for the files to be exported.</param>
        /// <param name="data">File list, obtained from database store, to be exported</param>
        /// <param name="pathFormatter">For local files store two different paths: case sensitive and case insensitive</param>
        /// <param name="outputStream">Stream of the exported file.</param>
        void WriteOutput(ActionColumnFilter columnFilter,
                                  IEnumerable<AnalysedFile> data,
                                  Func<string, Uri, string> pathFormatter,
                                  Stream outputStream);
    }
}
