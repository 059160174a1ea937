/*
 * Static factory overloads for mapping sets, mappings, sources, destinations and options, each
 * running Guard checks on its arguments before construction. A set is built either as a summary
 * with a positive id and a stated mapping count, or from a non-empty mapping list with an optional
 * id. Option building replaces Unknown enum values with defaults.
 */
using System;
using System.Collections.Generic;
using CydeTec.ConnectorsFramework;
using CydeTec.Core;
namespace CydeTec.Model.MetaData
{
    public static class MappingBuilder
    {
        /// <summary>
        /// TotalMappings is stored as given and not checked, and no mappings are added to this
        /// summary set.
        /// </summary>
        public static MappingSet Build(int id, string name, int totalMappings)
        {
            Guard.ArgumentNotGreaterThanZero(id, "id");
            Guard.ArgumentNullOrEmpty(name, "name");

            return new MappingSet
            {
                Id = id,
                Name = name,
                TotalMappings = totalMappings
            };
        }

        /// <summary>
        /// The id is optional here, so a set built from mappings can have no id yet.
        /// </summary>
        public static MappingSet Build(string name, IEnumerable<Mapping> mappings, int? id = null)
        {
            Guard.ArgumentNullOrEmpty(name, "name");
            Guard.ArgumentNullOrEmpty(mappings, "mappings");

            var set = new MappingSet
            {
                Id = id,
                Name = name
            };

            foreach (var mapping in mappings)
            {
                // Each mapping goes through AddMapping rather than being assigned as a collection.
                set.AddMapping(mapping);
            }

            return set;
        }

        public static Mapping Build(MappingSource source, IMetadataField destination, MappingOptions options = null)
        {
            Guard.ArgumentNull(source, "source");
            Guard.ArgumentNull(destination, "destination");
            return new Mapping(source, destination, options);
        }

        /// <summary>
        /// The None source type is rejected. The data type defaults to "Text" and the original id
        /// defaults to 0.
        /// </summary>
        public static MappingSource Build(string name, MappingSourceType type, int originalId = 0, string dataType = "Text")
        {
            Guard.ArgumentNullOrEmpty(name, "name");
            if (type == MappingSourceType.None)
            {
                throw new ArgumentException("Mapping Source Type must be initialized", "type");
            }
            return new MappingSource(name, type, originalId)
            {
                DataType = dataType
            };
        }

        public static MappingDestination Build(string name, MetadataFieldType type, string displayName = null)
        {
            Guard.ArgumentNullOrEmpty(name, "name");
            return new MappingDestination(name, type, displayName);
        }

        public static MappingOptions Build(IfValueMissingOrInvalid ifInvalidAction, IfFieldMissing ifMissingAction, string defaultValue, string constantValue, IfUpdatingExistingData ifUpdateExistingAction)
        {
            // Unknown becomes Fail for both the missing-field and invalid-value actions, and
            // Retain for updating existing data. Passing Unknown for all three gives Fail, Fail
            // and Retain.
            return new MappingOptions()
            {
                IfValueMissingOrInvalid = ifInvalidAction == IfValueMissingOrInvalid.Unknown? IfValueMissingOrInvalid.Fail: ifInvalidAction,
                IfFieldMissing = ifMissingAction == IfFieldMissing.Unknown ? IfFieldMissing.Fail : ifMissingAction,
                DefaultValue = defaultValue,
                ConstantValue = constantValue,
                IfUpdatingExistingData = ifUpdateExistingAction == IfUpdatingExistingData.Unknown? IfUpdatingExistingData.Retain: ifUpdateExistingAction
            };
        }
    }
}
