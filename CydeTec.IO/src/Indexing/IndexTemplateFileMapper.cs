using System;
using System.Collections.Generic;
using System.Linq;
using CydeTec.Model.Analysis;
using CydeTec.Model.Configuration;
using CydeTec.Model.IO;
using CydeTec.Model.Indexing;
using CydeTec.Model.Indexing.Dto;

namespace CydeTec.IO.Indexing
{
    /// <summary>
    /// Facilitates mapping between the serialized in-memory structure and the <see cref="IndexTemplate"/> object model.
    /// </summary>
    /// <remarks>
    /// 04/01/17: This class could easily be template-based,
    /// and it would seem logical that they would share a generic interface,
    /// but templating makes the code hard to navigate and prevents using the
    /// C# compiler to resolve type references. Really bad idea IMHO.
    /// </remarks>
    internal static class IndexTemplateFileMapper
    {
        /// <summary>
        /// Holds the caller's field-id lookup only while a mapping is in progress; it is cleared in
        /// the finally blocks, so a call made outside MapToModel finds it null.
        /// </summary>
        [ThreadStatic]
        private static Func<IEnumerable<string>, IDictionary<string, int>> _fieldIdProvider;

        /// <summary>
        /// Returns an <see cref="IndexTemplateFile"/> representation of the provided <see cref="IndexTemplate"/> objects.
        /// </summary>
        internal static IndexTemplateFile MapToFile(IEnumerable<IndexTemplate> source)
        {
            // The finally clears the static provider even when mapping throws, so no lookup stays
            // behind after this call.
            try
            {
                // ToList forces every template through AutoMapper before the finally runs, so
                // nothing is mapped lazily after the static state has been cleared.
                return new IndexTemplateFile {Templates = MapTemplatesToFile(source).ToList()};
            }
            finally
            {
                DisposeStaticMembers();
            }
        }

        /// <summary>
        /// Lazy sequence; it is only evaluated by the ToList in MapToFile.
        /// </summary>
        private static IEnumerable<SerializableIndexTemplate> MapTemplatesToFile(IEnumerable<IndexTemplate> templates)
        {
            return templates.Select(t => AutoMapper.Mapper.Map<IndexTemplate, SerializableIndexTemplate>(t));
        }

        /// <summary>
        /// Returns a <see cref="IndexTemplate"/> collection for the provided <see cref="IndexTemplateFile"/> source.
        /// </summary>
        /// <remarks>
        /// 04/04/17: Must overlook R#'s "return enumerable" warning since this is required for
        /// testing with InternalsVisibleTo. Forcing execution before we want to exit this method
        /// is never what we want for this particular mapper.
        /// </remarks>
        internal static IEnumerable<IndexTemplate> MapToModel(IndexTemplateFile file, Func<IEnumerable<string>, IDictionary<string, int>> fieldIdProvider)
        {
            // A null file, a null list or an empty list all give an empty sequence, and the
            // provider is never stored.
            var sourceIsNotIterable = file == null || file.Templates == null || !file.Templates.Any();
            if (sourceIsNotIterable)
            {
                yield break;
            }

            // This is an iterator, so nothing here runs until the caller enumerates, and the
            // finally runs only when enumeration ends or the enumerator is disposed. Materialising
            // the result inside this method would end that window early.
            try
            {
                foreach(var serializableTemplate in file.Templates)
                {
                    // Each template is mapped on demand while _fieldIdProvider is still set;
                    // MapToModel(SerializableIndexTemplate) relies on it through
                    // LookupFieldIdsForNames and the filter mapping. It is set again for each
                    // template, because another mapping call made between two templates clears it.
                    //This is temporary so there will be no degradation of provider-injecting interfaces until we have
                    //to registered dependencies with Unity.
                    _fieldIdProvider = fieldIdProvider;
                    yield return MapToModel(serializableTemplate);
                }
            }
            finally
            {
                DisposeStaticMembers();
            }
        }

        /// <summary>
        /// Value precedence for the size limit: an Options entry wins, then a positive
        /// MaxFileSizeForAnalysis, otherwise 20. For example, an option of "50" with a property of
        /// 30 gives 50, and no option with a property of 0 gives 20.
        /// </summary>
        private static IndexTemplate MapToModel(SerializableIndexTemplate source)
        {
            int? maxFileSizeValue;
            // This call also removes MAX_FILE_SIZE_MB from source.Options, so the deserialized
            // object changes as a side effect.
            var indexSettings = MapSettingsFromDictionary(source.Options, out maxFileSizeValue);
            var maxFileSize = 20; //base default
            if (maxFileSizeValue.HasValue)
            {
                maxFileSize = maxFileSizeValue.Value;
            }
            else if (source.MaxFileSizeForAnalysis > 0)
            {
                maxFileSize = source.MaxFileSizeForAnalysis;
            }

            return IndexBuilder.BuildIndexTemplate(new IndexTemplateDto
            {
                Name = source.Name,
                AnalysisTypes = MapAnalysisTypesToModel(source.AnalysisTypes),
                AllOptions = indexSettings,
                MetadataFieldIds = LookupFieldIdsForNames(source.MetadataFieldNames),
                ConditionalAnalysisFilter = MapConditionalAnalysisFiterFieldsToModel(source.ConditionalAnalysisFilters),
                MaxFileSizeForAnalysis = maxFileSize,
                ExtensionsForAnalysis = source.ExtensionsForAnalysis
            });
        }

        /// <summary>
        /// Null or empty gives no filter. Two or more filters throw. A FieldName the provider does
        /// not return throws KeyNotFoundException, and a Type that is not a
        /// ConditionalAnalysisFilterType name throws from Enum.Parse.
        /// </summary>
        private static ConditionalAnalysisFilterDto MapConditionalAnalysisFiterFieldsToModel(ICollection<SerializableConditionalAnalysisFilter> sourceList)
        {
            var sourceIsNotIterable = sourceList == null || !sourceList.Any();
            if (sourceIsNotIterable)
            {
                return null;
            }

            var numberOfFilters = sourceList.Count();
            if (numberOfFilters > 1)
            {
                throw new InvalidOperationException("Currently only one conditional analysis filter is supported");
            }

            var source = sourceList.First();
            // The provider is asked about this one name only, so the result has a single entry
            // keyed by the source name.
            var fieldIdDictionary = _fieldIdProvider(new List<string> { source.FieldName });
            return new ConditionalAnalysisFilterDto
            {
                FieldId = fieldIdDictionary[source.FieldName],
                IsAnalysisField = source.IsAnalysisField,
                Type = (int)Enum.Parse(typeof(ConditionalAnalysisFilterType), source.Type)
            };
        }

        /// <summary>
        /// A null analysisTypes list throws here, because Select is called without a null check.
        /// </summary>
        private static IEnumerable<AnalysisType> MapAnalysisTypesToModel(IEnumerable<SerializableAnalysisType> analysisTypes)
        {
            return analysisTypes.Select(at => AutoMapper.Mapper.Map<SerializableAnalysisType, AnalysisType>(at));
        }

        /// <summary>
        /// Retrieves a set of field ids while also guaranteeing that all of the named fields exist.
        /// </summary>
        private static IEnumerable<int> LookupFieldIdsForNames(List<string> names)
        {
            // The provider is expected to leave out names it cannot resolve, so a short result
            // means some names are missing. For example, 3 names with 2 ids returned throws
            // ImportException.
            var result = _fieldIdProvider(names).ToList();
            if (result.Count() != names.Count())
            {
                throw new ImportException($"All Calculated Fields referenced by an Index Configuration must exist in the system. Expected fields: {string.Join(",", names)}");
            }

            // Ids follow the order of the provider's dictionary, not necessarily the order of
            // names.
            return result.Select(id => id.Value).ToList();
        }

        /// <summary>
        /// Returns core index settings where each setting is mapped to the corresponding
        /// enum or setting type.
        /// </summary>
        private static IEnumerable<SystemSetting> MapSettingsFromDictionary(
            Dictionary<string, string> source, out int? maxFileSizeValue)
        {
            // Convert.ToInt32 throws on a value that is not numeric. Removing the key keeps it out
            // of the settings built below.
            const string MAX_FILE_SIZE_KEY = "MAX_FILE_SIZE_MB";
            if (source.ContainsKey(MAX_FILE_SIZE_KEY))
            {
                maxFileSizeValue = Convert.ToInt32(source[MAX_FILE_SIZE_KEY]);
                source.Remove(MAX_FILE_SIZE_KEY); //we don't need it anymore
            }
            else
            {
                maxFileSizeValue = null;
            }
            // Lazy: BuildSetting runs only when the result is enumerated, and it reads the
            // dictionary after the removal above.
            return source.Select(kvp => SystemSettingBuilder.BuildSetting(kvp.Key, kvp.Value));
        }

        private static void DisposeStaticMembers()
        {
            _fieldIdProvider = null;
        }

    }
}
