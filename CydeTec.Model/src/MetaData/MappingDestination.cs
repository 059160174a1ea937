/*
 * Lightweight IMetadataField that carries only a name, display name and type for building
 * mappings. Its validation and parsing methods throw NotSupportedException. The constructor sets
 * only Name, DisplayName and Type. Id, IsMandatory, DefaultValue, Properties and SupportsAppend
 * keep their type defaults, because their setters are private and nothing in the class assigns
 * them.
 */
using System;
using System.Collections.Generic;
using CydeTec.ConnectorsFramework;
using CydeTec.Core;

namespace CydeTec.Model.MetaData
{
    public class MappingDestination : IMetadataField
    {
        internal MappingDestination(string name, MetadataFieldType type, string displayName = null) // used only in mapping construction
        {
            Name = name;
            DisplayName = displayName;
            Type = type;
        }

        public string Id { get; private set; }

        public string Name { get; private set; }

        public string DisplayName { get; private set; }

        public MetadataFieldType Type { get; private set; }

        public bool IsMandatory { get; private set; }

        public string DefaultValue { get; private set; }

        /// <summary>
        /// The storage field name is simply the field name.
        /// </summary>
        public string StorageFieldName => Name;

        public IEnumerable<IFieldProperty> Properties { get; private set; }

        public bool IsValid(string value)
        {
            throw new NotSupportedException("This implementation of IMetadataField cannot support field value validation as it is intended for data transfer only");
        }

        public string Parse(string value)
        {
            throw new NotSupportedException("This implementation of IMetadataField cannot support field value parsing as it is intended for data transfer only");
        }

        public bool SupportsAppend { get; private set; }
    }
}
