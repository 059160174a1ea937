using System;
using System.Collections.Generic;

namespace CydeTec.Model.IO
{
    /// <summary>
    /// IImportReader 
    /// - exposes an interface for reading data from a file
    /// </summary>
    public interface IImportReader : IDisposable
    {
        /// <summary>
        /// Gets the headers from the file
        /// </summary>
        /// <returns></returns>
        string[] GetHeaders();
        
        /// <summary>
        /// Converts a header field name into a field index for use with GetRow
        /// </summary>
        /// <param name="headerName"></param>
        /// <returns></returns>
        int GetFieldIndex(string headerName);

        /// <summary>
        /// Enumerable over all the rows, lazily loading each one.
        /// </summary>
        /// <returns></returns>
        IEnumerable<string[]> GetRows();
    }
}
