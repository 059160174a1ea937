using System.Collections.Generic;
using CydeTec.Model.Analysis;
using CydeTec.Model.Indexing;

namespace CydeTec.Model.Data.Indexing
{
    /// <summary>
    /// ImportTemplate adds problems to errorList instead of throwing. GetAnalysisTypes is keyed by
    /// a short database id that must match the column names the import reads.
    /// </summary>
    public interface IIndexTemplateRepository
    {
        /// <summary>
        /// Returns all index templates in the archive
        /// </summary>
        /// <returns></returns>
        IEnumerable<IndexTemplate> GetTemplates();

        /// <summary>
        /// Returns all index templates in the archive with the given ids 
        /// </summary>
        /// <returns></returns>
        IEnumerable<IndexTemplate> GetTemplates(IEnumerable<int> ids);

        /// <summary>
        /// Returns a given index template by id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        IndexTemplate GetTemplate(int id);

        /// <summary>
        /// Inserts or updates the the given index template from the configuration database
        /// </summary>
        /// <param name="template"></param>
        /// <returns></returns>
        int AddOrUpdateTemplate(IndexTemplate template);
        /// <summary>
        /// Deletes the index templates for the given ids from the configuration database
        /// </summary>
        /// <param name="ids"></param>
        void DeleteTemplates(IEnumerable<int> ids);

        /// <summary>
        /// Returns a value indicating if the given name for the
        /// index template is unique
        /// </summary>
        /// <param name="name"></param>
        bool IsTemplateNameUnique(int id, string name);

        /// <summary>
        /// Gets the analysis types for reference. Must match the strongly typed column names so that
        /// the import command can read the values correctly
        /// </summary>
        /// <returns>A lookup value indexed by the database id</returns>
        IDictionary<short, AnalysisType> GetAnalysisTypes();
        
        /// <summary>
        /// Imports an index template into the system, saving any errors that occur into the errorList
        /// </summary>
        /// <param name="importedTemplates">The imported index template to insert</param>
        /// <param name="errorList">List to add any errors to during this process</param>
        void ImportTemplate(IndexTemplate importedTemplates, ICollection<string> errorList);
    }
}
