/*
 * Mapping from a source to a metadata field destination with options. It can only be constructed
 * within the assembly, for example by MappingBuilder. Equality compares only the source and
 * destination names and ignores case, so options never affect it.
 */
using CydeTec.ConnectorsFramework;
using System;

namespace CydeTec.Model.MetaData
{
    public class Mapping
    {
        internal Mapping(MappingSource source, IMetadataField destination, MappingOptions options = null)
        {
            Source = source;
            Destination = destination;
            // Missing options get a fresh MappingOptions whose failure actions default to Fail.
            Options = options ?? new MappingOptions();
        }

        public MappingSource Source { get; internal set; }
        public IMetadataField Destination { get; set; }
        public MappingOptions Options { get; internal set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as Mapping);
        }

        private bool Equals(Mapping obj)
        {
            return obj != null &&
                   Source.Name.Equals(obj.Source.Name, StringComparison.InvariantCultureIgnoreCase) &&
                   Destination.Name.Equals(obj.Destination.Name, StringComparison.InvariantCultureIgnoreCase);
        }
    }

   
}
