using System.Collections.Generic;
using System.IO;
using CydeTec.Model.IO;
using CydeTec.Model.Indexing;
using CydeTec.IO.Indexing;

namespace CydeTec.IO.Indexing
{
    /// <summary>
    /// Defines a writer class that may be used to serialize <see cref="IndexTemplate"/> objects into XML.
    /// </summary>
    public class XmlIndexTemplateWriter : IIndexTemplateWriter
    {
        /// <summary>
        /// Returns a stream representation of the <see cref="IndexTemplate"/> collection items in XML format.
        /// </summary>
        public Stream Write(IEnumerable<IndexTemplate> templates)
        {
            // The mapper evaluates the templates fully before returning, so a lazy source is
            // enumerated exactly once, here.
            var indexTemplateFile = IndexTemplateFileMapper.MapToFile(templates);
            return XmlWriter.Write(indexTemplateFile);
        }
    }
}
