using System.Collections.Generic;

namespace CydeTec.ConnectorsFramework
{
    /// <summary>
    /// The metadata values to write to one file, and the errors met while building them.
    /// </summary>
    public interface IMetadataMappingPlan
    {
        IEnumerable<IMetadataMapping> Mappings { get; }

        void AddMapping(IMetadataField field, string value);

        void AddMappingError(string error);

        string GetMappingErrors();

        bool IsValid { get; set; }
    }
}
