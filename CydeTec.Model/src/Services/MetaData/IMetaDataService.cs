/*
 * Declares the contract for extraction rules, field definitions and classifications, and for the
 * field values stored against resources. Callers pass plain ints as ids. Add-or-update methods
 * return an int. Import methods read a Stream and return a sequence of strings, while export
 * methods hand back a Stream. Field filling works with a byte state flag per container, and
 * separate methods give a new flag and read the current one.
 */
using System.Collections.Generic;
using System.IO;

namespace CydeTec.Model.Services.MetaData
{
    public interface IMetaDataService
	{
		/// <summary>
		/// Both add-or-update methods return an int rather than the saved object.
		/// </summary>
		int AddOrUpdateExtractionRule(Model.MetaData.ExtractionRule rule);
		int AddOrUpdateFieldDefinition(Model.MetaData.FieldDefinition field);

		bool IsFieldNameValid(int id, string name);

        /// <summary>
        /// Both sort parameters are optional, and leaving them out sorts by "NAME" in ascending
        /// order. The column is a plain string, so the compiler does not catch a misspelt name.
        /// </summary>
        IEnumerable<Model.MetaData.ExtractionRule> GetAllExtractionRules(string sortCol = "NAME", Data.SortDirection sortOrder = Data.SortDirection.Asc);

        IEnumerable<Model.MetaData.ExtractionRulePropertyGroup> GetExtractionRuleProperties();

        IEnumerable<string> ImportRules(Stream stream);
        IEnumerable<string> ImportFieldsWithRules(Stream stream, string userName);
        /// <summary>
        /// Unlike the other import methods, this one also takes a file name and a user name. The
        /// suppressCalculation flag has no default, so every caller must choose it.
        /// </summary>
        IEnumerable<string> UploadMetadataImportValues(string filename, Stream stream, string username, bool suppressCalculation);
        Stream ExportRules(string setName, string setDesc, IEnumerable<int> requiredRules);
        Stream ExportFieldsWithRules(string name, string desc, IEnumerable<int> requiredFields);
		Model.MetaData.ExtractionRule GetExtractionRule(int id);
		void DeleteExtractionRules(IEnumerable<int> ids);
        void DeleteFieldDefinitions(IEnumerable<int> ids);
        /// <summary>
        /// The sort defaults match GetAllExtractionRules, and the filter defaults to
        /// FieldFilteringOptions.None.
        /// </summary>
        IEnumerable<Model.MetaData.FieldDefinition> GetAllFieldDefinitions(string sortCol = "NAME", Data.SortDirection sortOrder = Data.SortDirection.Asc,
			Model.MetaData.FieldFilteringOptions filterOptions = Model.MetaData.FieldFilteringOptions.None);
		/// <summary>
		/// Updates arrive as a list of int-string pairs, so one key may appear more than once. The
		/// dictionaries taken by UpdateFieldValues and BulkUpdateFieldValues hold each key once.
		/// </summary>
		void SetFieldValues(
			Model.MetaData.FieldDefinition currentField,
			List<KeyValuePair<int, string>> metadataUpdates,
            byte classificationStateFlag);

        Model.MetaData.FieldDefinition GetFieldDefinition(int id);

		/// <summary>
		/// Returns a long, where UpdateFieldValues returns nothing. Each int key maps to several
		/// string values.
		/// </summary>
		long UpdateImportedFieldValues(int parentid, string filename, IDictionary<int, IEnumerable<string>> metaDict);

        void UpdateFieldValues(int resourceId, IDictionary<int, IEnumerable<string>> metaDict);

        void BulkUpdateFieldValues(IEnumerable<int> resourceIds, IDictionary<int, IEnumerable<string>> metaDict);
        /// <summary>
        /// Takes a root container, a byte state flag and a population mode, plus an explicit list
        /// of ints.
        /// </summary>
        void FillExtractionRuleFields(int rootContainerId, byte fieldStateFlag, Model.Services.MetaData.FieldPopulationMode fieldFilter,
                                                IEnumerable<int> ridList);
        void ClearStaleFieldsForContainer(int containerId, string fieldType, int? specificFieldId);

        /// <summary>
        /// The flag is a single byte, so it holds values from 0 to 255.
        /// </summary>
        byte GetNewFieldStateFlagForContainer(int containerId);
        byte GetCurrentFieldStateFlagForContainer(int containerId);

        void ClearFieldScoreForContainer(int rootContainerId, Model.MetaData.FieldDefinition fieldDefinition);
        Model.MetaData.RuleFieldProvider GetRuleFieldProvider(IEnumerable<int> fieldIds);

        bool IsRuleNameValid(int id, string name);
        IEnumerable<Model.MetaData.Classification> GetAllClassifications();
        Model.MetaData.Classification GetClassification(int id);
        string DeleteClassifications(IEnumerable<int> ids);
        Stream ExportClassifications(IEnumerable<int> ids);
        IEnumerable<string> ImportClassifications(Stream stream, string name);
        void AddMetadataValues(IEnumerable<string> metadataValues);
        Model.MetaData.Usages.FieldReferenceReport GetFieldReferences(IEnumerable<int> fieldIds);
        Model.MetaData.Usages.RuleReferenceReport GetRuleReferences(IEnumerable<int> ruleIds);
        (bool Result, IEnumerable<string> ConflictingNames) ValidateNationalIdentifersLoadedForRules(IEnumerable<int> fieldIds);
    }
}
