/*
 * Declares what a caller can read about one metadata field of a store; values travel as strings,
 * and IsValid and Parse are the checks an implementation applies to them.
 */
using System.Collections.Generic;

namespace CydeTec.ConnectorsFramework
{
    /// <summary>
    /// A metadata field of a store.
    /// </summary>
    public interface IMetadataField
    {
        string Id { get; }

        string Name { get; }

        string DisplayName { get; }

        MetadataFieldType Type { get; }

        bool IsMandatory { get; }

        string DefaultValue { get; }

        string StorageFieldName { get; }

        IEnumerable<IFieldProperty> Properties { get; }

        bool IsValid(string value);

        string Parse(string value);

        bool SupportsAppend { get; }
    }
}
