using System.Collections.Generic;
using CydeTec.Model.Analysis;
using CydeTec.Model.Configuration;
using CydeTec.Model.Indexing;
using System.Security.Permissions;
using CydeTec.Core.Permissions;
using System.IO;

namespace CydeTec.Model.Services.Indexing
{
    /// <summary>
    /// Defines the contract for a service which manages index templates.
    /// </summary>
    public interface IIndexTemplateService
    {
        /// <summary>
        /// Retrieves a list of templates used for indexing.
        /// </summary>
        /// <returns></returns>
        IEnumerable<IndexTemplate> GetTemplates();

        /// <summary>
        /// Retrieves the details of the provided template.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        IndexTemplate GetTemplate(int id);

        /// <summary>
        /// Adds a new index template to be used for indexing content.
        /// </summary>
        /// <param name="template"></param>
        /// <returns></returns>
        int AddOrUpdateTemplate(IndexTemplate template);

        /// <summary>
        /// Deletes the specified templates.
        /// </summary>
        /// <param name="ids"></param>
        void DeleteTemplates(IEnumerable<int> ids);

        /// <summary>
        /// Checks if the supplied name is used in the system by any other templates.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <returns>True if no other template is using the name. False otherwise.</returns>
        bool IsTemplateNameUnique(int id, string name);

        /// <summary>
        /// Returns the list of analysis that can occur in the system when indexing data.
        /// </summary>
        /// <returns></returns>
        IEnumerable<AnalysisType> GetAnalysisTypes();

        /// <summary>
        /// Returns a collection of options the user can configure on the index templates page.
        /// </summary>
        /// <returns></returns>
        IEnumerable<SystemSetting> GetTemplateOptions(int templateId = -1);

        /// <summary>
        /// Returns a collection of indexing options that only affect analysis.
        /// </summary>
        /// <param name="templateId"></param>
        /// <returns></returns>
        IEnumerable<SystemSetting> GetTemplateAnalysisOptions(int templateId = -1);

        /// <summary>
        /// Exports the specified indexing templates.
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        Stream ExportTemplates(IEnumerable<int> ids);

        /// <summary>
        /// Import indexing templates.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        IEnumerable<string> ImportTemplates(Stream data);
    }
}
