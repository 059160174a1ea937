using System.Collections.Generic;
using CydeTec.Model.Data.Search;
using CydeTec.Model.MetaData;
using CydeTec.Model.MetaData.Usages;
using CydeTec.Model.Search;
using CydeTec.Model.Services.MetaData;

namespace CydeTec.Model.Data.MetaData
{
	/// <summary>
	/// Repository class for MetaData
	/// </summary>
	public interface IMetaDataRepository : IRepository
	{
        /// <summary>
        /// Inserts or updates the given field definition. Also inserts any extraction rules that are provided on the given field definition.
        /// </summary>
		/// <param name="field">Field definition to update or insert (including any imbedded extraction rules)</param>
		/// <returns>The database id of the user metadata field</returns>
		int AddOrUpdateFieldDefinition(FieldDefinition field);

        /// <summary>
        /// Checks whether or not the given metadata field name is unique
        /// </summary>
        /// <param name="id">Used for metadata field edit - we need to make sure not to match the given metadata field itself</param>
        /// <param name="name">Metadata field name to check for uniqueness</param>
        /// <returns>true if unique, false if not</returns>
        bool IsFieldNameUnique(int id, string name);

        /// <summary>
        /// Inserts or updates the given extraction rule.
        /// </summary>
		/// <param name="rule">Extraction rule to update or insert</param>
		/// <returns>The database id of the extraction rule</returns>
		int AddOrUpdateExtractionRule(ExtractionRule rule);

		/// <summary>
		/// Gets national identifiers (hashed) for the given field definitions
		/// </summary>
		/// <param name="fieldIds"></param>
		/// <returns></returns>
		IEnumerable<KeyValuePair<string, string>> GetNationalIdentifiersForFields(IEnumerable<int> fieldIds);

        /// <summary>
        /// Inserts or updates the given extraction rules.
        /// </summary>
		/// <param name="rules">List of extraction rule to update or insert</param>
		/// <returns>Dictionary of the natural id from the set to the database id needed for rule inserts</returns>
		IDictionary<int, string> AddOrUpdateExtractionRules(IEnumerable<ExtractionRule> rules);

		/// <summary>
		/// Gets all the extraction rules stored in the database
		/// </summary>
		/// <param name="sortCol"></param>
		/// <param name="sortDir"></param>
		/// <returns></returns>
		IEnumerable<ExtractionRule> GetAllExtractionRules(string sortCol, SortDirection sortDir = SortDirection.Asc);

        /// <summary>
        /// Inserts or updates the given field definitions. Also inserts any extraction rules that are provided on the given field definition.
        /// </summary>
		/// <param name="fields">Field Definitions to update or insert (including any imbedded extraction rules)</param>
		/// <returns>Dictionary keyed off the natural uri to the database generated id, or null if the supplied list of bad</returns>
		IDictionary<int, string> AddOrUpdateImportedFieldDefinitions(IEnumerable<FieldDefinition> fields);

		/// <summary>
		/// Gets all the field definitions stored in the database.
		/// </summary>
		/// <param name="sortCol"></param>
		/// <param name="sortDir"></param>
		/// <param name="fieldLoadOptions"></param>
		/// <returns></returns>
		IEnumerable<FieldDefinition> GetAllFieldDefinitions(string sortCol, SortDirection sortDir = SortDirection.Asc, FieldFilteringOptions fieldLoadOptions = FieldFilteringOptions.None);

		/// <summary>
		/// Gets all the classification field definitions stored in the metadata db
		/// </summary>
		/// <returns></returns>
		IEnumerable<ClassificationFieldDefinition> GetClassificationFieldDefinitions();

		/// <summary>
		/// Returns the full list of extraction rule properties
		/// </summary>
		/// <returns></returns>
        IEnumerable<ExtractionRulePropertyGroup> GetExtractionRuleProperties();

		/// <summary>
		/// Directly inserts the given updates into the archive database
		/// </summary>
		/// <param name="currentField"></param>
		/// <param name="metadataUpdates"></param>
        /// <param name="classificationStateFlag">0 for none, state of operation otherwise</param>
		void SetFieldValues(FieldDefinition currentField, List<KeyValuePair<int, string>> metadataUpdates, byte classificationStateFlag);

        /// <summary>
        /// Gets an extraction rule based on its database id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        ExtractionRule GetExtractionRule(int id);

        /// <summary>
        /// Deletes extraction rules with the given ids
        /// </summary>
        /// <param name="ids"></param>
        void DeleteExtractionRules(IEnumerable<int> ids);

        /// <summary>
        /// Gets a field definition based on its database id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        FieldDefinition GetFieldDefinition(int id);

        /// <summary>
        /// Deletes previously added field definitions with the given ids
        /// </summary>
        /// <param name="ids"></param>
        void DeleteFieldDefinitions(IEnumerable<int> ids);

        /// <summary>
        /// Returns a list of extraction rules with the given ids
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        IEnumerable<ExtractionRule> GetExtractionRules(IEnumerable<int> ids);

        /// <summary>
        /// Retrieve a list of field definitions supplied by the given ids
        /// </summary>
        /// <param name="ids">Ids of the fields to load</param>
		/// <param name="loadRules">Whether or not the rule list should be filled</param>
		/// <returns></returns>
		IEnumerable<FieldDefinition> GetFieldDefinitions(IEnumerable<int> ids, bool loadRules = true);

        /// <summary>
        /// Retrieves metadata information from a list of documents specified by ids. 
        /// Only fields specified in the current list of facets will be retrieved and returned in the SearchDocuments,
        /// as all others will be ignored.
        /// </summary>
        /// <param name="docIds">List of ResourceIds (not DocIds) to retrieve metadata for</param>
        /// <param name="drillDownFacets"></param>
        /// <returns>A dictionary keyed by the StringifcationType with a value of a list of drill down results</returns>
        Dictionary<string, List<NewDrillDownResult>> RetrievePartialDrillDownResults(IEnumerable<int> docIds, IEnumerable<SearchTerm> drillDownFacets);

        /// <summary>
        /// Inserts or updates the given metadata fields for the given resource id, using the given filename as an identifier for any errors that might occur.
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="fileName">the imported metadata csv filename, used to identify this import in the database</param>
        /// <param name="metaDict">Dictionary of metadata keyed off the integer key, the value is a list of strings to indicate multi-value fields if that is the case</param>
        /// <returns>The metadata import id or -1 if nothing was loaded</returns>
        long UpdateImportedFieldValues(int parentId, string fileName, IDictionary<int, IEnumerable<string>> metaDict);

        /// <summary>
		/// Inserts or updates the given metadata fields for the given resource id.
		/// </summary>
		/// <param name="resourceId"></param>
		/// <param name="metaDict">Dictionary of metadata keyed off the integer key, the value is a list of strings to indicate multi-value fields if that is the case</param>
		void UpdateFieldValues(int resourceId, IDictionary<int, IEnumerable<string>> metaDict);

        /// <summary>
        /// Inserts / Updates the given set of metadata field values for the specified list of resources
        /// </summary>
        /// <param name="resourceIds"></param>
        /// <param name="metaDict"></param>
        void BulkUpdateFieldValues(IEnumerable<int> resourceIds, IDictionary<int, IEnumerable<string>> metaDict);

        /// <summary>
        /// Adds a set of metadata values to the list of possible metadata values
        /// </summary>
        /// <param name="metadataValues"></param>
        void AddMetadataValues(IEnumerable<string> metadataValues);

        /// <summary>
        /// Processes the given container's files with the given list of extraction rules
        /// </summary>
        /// <param name="rootContainerId"></param>
        /// <param name="fieldStateFlag"></param>
        /// <param name="fieldFilter"></param>
        /// <param name="ridList"></param>
		void FillExtractionRuleFields(int rootContainerId, byte fieldStateFlag, FieldPopulationMode fieldFilter, IEnumerable<int> ridList);

        /// <summary>
        /// Clears all old field entries of a given PropertyType for the given container
        /// Used when a re-extraction occurs so that we don't have stale fields hanging around
        /// </summary>
        /// <param name="containerId"></param>
        /// <param name="fieldType"></param>
        /// <param name="specificFieldId">Use this if you just want to clear the fields for a specific
        /// field id and its namespace. Only applicable with userproperty and itemproperty</param>
		void ClearStaleFieldsForContainer(int containerId, string fieldType, int? specificFieldId);

        /// <summary>
        /// Determines the new stamp that should be updated at the end of any addition / update / deletion
        /// </summary>
        /// <param name="containerId"></param>
        /// <returns></returns>
        byte GetNewFieldStateFlagForContainer(int containerId);

        /// <summary>
        /// Gets the current field state flag for the given container, which is determined from the current
        /// container state flag value
        /// </summary>
        /// <param name="containerId"></param>
        /// <returns></returns>
        byte GetCurrentFieldStateFlagForContainer(int containerId);


        /// <summary>
        /// Clears the FieldScore values for any ancestor container to force a recalculation
        /// </summary>
        /// <param name="rootContainerId"></param>
        /// <param name="fieldDefinition"></param>
        void ClearFieldScoreForContainer(int rootContainerId, FieldDefinition fieldDefinition);

        /// <summary>
        /// Checks whether or not the given extraction rule name is unique
        /// </summary>
        /// <param name="id">Used for extraction rule edit - we need to make sure not to match the given extraction rule itself</param>
        /// <param name="name">Extraction rule name to check for uniqueness</param>
        bool IsRuleNameUnique(int id, string name);

        /// <summary>
        /// Returns a FieldReferenceReport for a given list of field ids
        /// </summary>
        /// <param name="fieldIds"></param>
        /// <returns></returns>
        FieldReferenceReport GetFieldReferences(IEnumerable<int> fieldIds);

        /// <summary>
        /// Returns a RuleReferenceReport for a given list of rule ids
        /// </summary>
        /// <param name="ruleIds"></param>
        /// <returns></returns>
        RuleReferenceReport GetRuleReferences(IEnumerable<int> ruleIds);
    }
}
