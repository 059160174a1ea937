/*
 * Declares the contract for choosing and validating the locations used as the field source. It
 * also covers keeping named mapping sets, where adding returns an int and editing and deleting are
 * separate calls. Finally, it lists source fields by category and destination fields for given
 * source locations.
 */
using System.Collections.Generic;
using CydeTec.ConnectorsFramework;
using CydeTec.Model.MetaData;


namespace CydeTec.Model.Services.MetaData
{
    public interface IMetadataMappingService
    {
        IEnumerable<int> GetFieldSource();
        void SetFieldSource(IEnumerable<int> locationIds);
        /// <summary>
        /// Validation takes the same kind of location id sequence that SetFieldSource stores.
        /// </summary>
        bool IsFieldSourceValid(IEnumerable<int> locationIds);
        bool CheckValidMappingSetName(int id, string name);
        IEnumerable<MappingSet> GetMappingSets();
        MappingSet GetMappingSet(int id);
        int AddMappingSet(MappingSet mappingSet);
        void EditMappingSet(MappingSet mappingSet);
        void DeleteMappingSets(IEnumerable<int> ids);
        IEnumerable<MappingSource> GetSourceFields(MappingSourceType category);
    IEnumerable<IMetadataField> GetDestinationFields(IEnumerable<int> sourceLocationIds);
    }
}
