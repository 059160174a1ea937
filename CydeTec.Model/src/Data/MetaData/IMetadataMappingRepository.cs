using System.Collections.Generic;
using CydeTec.Model.MetaData;

namespace CydeTec.Model.Data.MetaData
{
    /// <summary>
    /// Defines data access methods for working with metadata mapping settings
    /// </summary>
    public interface IMetadataMappingRepository
    {
        /// <summary>
        /// Returns all metadata mapping sets in the configuration database
        /// </summary>
        /// <returns></returns>
        IEnumerable<MappingSet> GetMappingSets();

        /// <summary>
        /// Returns a given metadata mapping set by id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        MappingSet GetMappingSet(int id);

        /// <summary>
        /// Returns a value indicating if the given name for the
        /// metadata mapping set is unique
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        bool CheckValidMappingSetName(int id, string name);

        /// <summary>
        /// Inserts the given metadata mapping set into the configuration database
        /// and updates the database mapping with the new id
        /// </summary>
		/// <param name="mappingSet"></param>
        int AddMappingSet(MappingSet mappingSet);

        /// <summary>
        /// Updates the given metadata mapping set
        /// </summary>
        /// <param name="mappingSet"></param>
        void EditMappingSet(MappingSet mappingSet);

        /// <summary>
        /// Deletes the metadata mapping sets with the given ids
        /// </summary>
        /// <param name="ids"></param>
        void DeleteMappingSets(IEnumerable<int> ids);
    }
}
