/*
 * Serializes a set of index templates and returns them as a stream.
 */
using CydeTec.Model.Indexing;
using System.Collections.Generic;
using System.IO;

namespace CydeTec.Model.IO
{
    public interface IIndexTemplateWriter
    {
        Stream Write(IEnumerable<IndexTemplate> templates);
    }
}
