/*
 * Reads field definitions: all of them, the classification or mandatory ones, a single one by id,
 * or a set by ids.
 */
using CydeTec.Model.MetaData;
using System.Collections.Generic;

namespace CydeTec.Model.Providers.Metadata
{
    /// <summary>
    /// Provides access to all fields
    /// </summary>
    public interface IFieldDefinitionProvider
    {
        IEnumerable<FieldDefinition> GetAllFields();
        IEnumerable<FieldDefinition> GetClassificationFields();
        IEnumerable<FieldDefinition> GetMandatoryFields();
        /// <summary>
        /// loadRules defaults to true, so rules are requested unless the caller passes false.
        /// </summary>
        IEnumerable<FieldDefinition> GetFieldDefinitions(IEnumerable<int> ids, bool loadRules = true);

        FieldDefinition GetFieldDefinition(int id);
    }
}
