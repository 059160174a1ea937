using CydeTec.Model.Indexing;
using System;
using System.Collections.Generic;
using System.IO;

namespace CydeTec.Model.IO
{
    /// <summary>
    /// Reads index templates from a stream, resolving field names to ids through a callback.
    /// </summary>
    public interface IIndexTemplateReader
    {
        /// <summary>
        /// Read a template entity from the file
        /// </summary>
        /// <param name="data">Opened file</param>
        /// <param name="fieldIdProvider">the provider should return the ids for the required fields or null if the field can't be resolved</param>
        /// <returns>Templates that are read from the file</returns>
        IEnumerable<IndexTemplate> Read(Stream data, Func<IEnumerable<string>, IDictionary<string, int>> fieldIdProvider);
    }
}
