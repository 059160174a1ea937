using System;
using System.Collections.Generic;
using System.IO;
// ReSharper disable once RedundantUsingDirective
using System.Linq;
using CydeTec.Core;
using CydeTec.IO.Indexing;
using CydeTec.Model.IO;
using CydeTec.Model.Indexing;

namespace CydeTec.IO.Indexing
{
    /// <summary>
    /// Defines a reader class that may be used to read <see cref="IndexTemplate"/> objects from an XML representation.
    /// </summary>
    public class XmlIndexTemplateReader : IIndexTemplateReader
    {
        /// <summary>
        /// Returns a collection of <see cref="IndexTemplate"/> objects from an XML representation read from <see cref="Stream"/>.
        /// </summary>
        public IEnumerable<IndexTemplate> Read(Stream data, Func<IEnumerable<string>, IDictionary<string, int>> fieldIdProvider)
        {
            // Only the stream is checked; a null fieldIdProvider fails later, while templates are
            // being enumerated.
            Guard.ArgumentNull(data, nameof(data));
            var templateFile = XmlReader.Read<IndexTemplateFile>(data);
            // Returns a lazy sequence. Field ids are looked up only while the caller enumerates,
            // so the provider must stay usable until enumeration ends.
            return IndexTemplateFileMapper.MapToModel(templateFile, fieldIdProvider);
        }
    }
}
