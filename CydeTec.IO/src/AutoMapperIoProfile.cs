/*
 * Registers AutoMapper maps between domain objects and their file-oriented forms: transformation
 * sets and transformations, index templates with nested analysis types and conditional filters,
 * and imported extraction rules and field definitions. The private helpers reshape members that
 * have no direct counterpart. They turn setting lists into key/value dictionaries and back, enums
 * into their names, and ids into names through resolvers. Nested conversions inside the helpers go
 * through the static Mapper, so they depend on the static configuration holding these maps.
 */
using System.Collections.Generic;
using System.Linq;
using CydeTec.IO.Actions;
using CydeTec.IO.Indexing;
using CydeTec.IO.Metadata;
using CydeTec.Model.Actions.Transformation;
using CydeTec.Model.Analysis;
using CydeTec.Model.Configuration;
using CydeTec.Model.Indexing;
using CydeTec.Model.MetaData.Dto;
using CydeTec.Model.MetaData.ValueResolvers;
using CydeTec.Model.Topology;
using AutoMapper;
using ConditionalAnalysisFilter = CydeTec.Model.Indexing.ConditionalAnalysisFilter;

namespace CydeTec.IO
{
    public class AutoMapperIoProfile : Profile
    {
        public AutoMapperIoProfile()
        {
            CreateMap<TransformationSet, TransformationSetIoData>();
            CreateMap<Transformation, TransformationIoData>();
            // Only transformations map both ways; transformation sets have no reverse map here.
            CreateMap<TransformationIoData, Transformation>();
            // ToList materialises the lazily selected analysis types during mapping, so the
            // serializable template does not hold a deferred query.
            CreateMap<IndexTemplate, SerializableIndexTemplate>()
                .ForMember(sit => sit.AnalysisTypes, opt =>
                    opt.MapFrom(it => MapAnalysisTypesToFile(it.AnalysisTypes).ToList()))
                .ForMember(sit => sit.MetadataFieldNames, opt =>
                    opt.MapFrom<FieldNamesResolver, IEnumerable<int>>(it => it.MetadataFieldIds))
                .ForMember(sit => sit.Options, opt =>
                    opt.MapFrom(it => MapSettingsToDictionary(it.Options)))
                .ForMember(sit => sit.ConditionalAnalysisFilters, opt =>
                    opt.MapFrom(it => MapConditionalAnalysisFilterFieldsToFile(it.ConditionalAnalysisFilters)))
                .ForMember(sit => sit.ExtensionsForAnalysis, opt =>
                    opt.MapFrom(it => it.ExtensionsForAnalysis.Select(e => e.Extension)));


            

            // The filter type is written as its enum name, and the field id is replaced by
            // whatever FieldNameResolver produces for it.
            CreateMap<ConditionalAnalysisFilter, SerializableConditionalAnalysisFilter>()
                .ForMember(scaf => scaf.Type, opts =>
                    opts.MapFrom(caf => caf.Type.ToString()))
                .ForMember(scaf => scaf.FieldName, opts =>
                    opts.MapFrom<FieldNameResolver, int>(caf => caf.FieldId));


            CreateMap<AnalysisType, SerializableAnalysisType>()
                .ForMember(sat => sat.Options, opt=>
                    opt.MapFrom(at => MapSettingsToDictionary(at.Options)));


            CreateMap<SerializableAnalysisType, AnalysisType>()
                .ForMember(at => at.Options, opt =>
                    opt.MapFrom(sat => MapSettingsFromDictionary(sat.Options)));



            // DataType, CustomPropertyName and Keywords are left unset on the DTO; the file's
            // Keywords feed KeywordArgs instead.
            CreateMap<SerializeableExtractionRule, ExtractionRuleDto>()
                .ForMember(dto => dto.DataType, opt => opt.Ignore())
                .ForMember(dto => dto.CustomPropertyName, opt => opt.Ignore())
                .ForMember(dto => dto.Keywords, opt => opt.Ignore())
                .ForMember(dto => dto.KeywordArgs, opt => opt.MapFrom(s => s.Keywords));

            // Rules and ValueRule stay unset, MatchStrategy becomes its string name, and FieldType
            // supplies Type.
            CreateMap<SerializeableFieldDefinition, FieldDefinitionDto>()
                .ForMember(dto => dto.Rules, opt => opt.Ignore())
                .ForMember(dto => dto.MatchStrategy, opt => opt.MapFrom(s => s.MatchStrategy.ToString()))
                .ForMember(dto => dto.Type, opt => opt.MapFrom(s => s.FieldType))
                .ForMember(dto => dto.ValueRule, opt => opt.Ignore())
                .ForMember(dto => dto.IsForManagementReporting, opts => opts.MapFrom(s => MapIsManagementReporting(s)));
        }


        private static IEnumerable<SerializableAnalysisType> MapAnalysisTypesToFile(
            IEnumerable<AnalysisType> analysisTypes)
        {
            return analysisTypes.Select(at => Mapper.Map<AnalysisType, SerializableAnalysisType>(at));
        }

        /// <summary>
        /// ToDictionary throws on a duplicate or null key, so two settings sharing a Key make the
        /// whole mapping fail.
        /// </summary>
        private static Dictionary<string, string> MapSettingsToDictionary(IEnumerable<SystemSetting> sourceList)
        {
            return sourceList.ToDictionary(source => source.Key, source => source.Value);
        }

        private static IEnumerable<SerializableConditionalAnalysisFilter> MapConditionalAnalysisFilterFieldsToFile(IEnumerable<ConditionalAnalysisFilter> conditionalAnalysisFilters)
        {
            // A null filter collection maps to an empty list. A non-null one is mapped lazily,
            // with each filter converted only when the result is enumerated.
            return conditionalAnalysisFilters != null
                ? conditionalAnalysisFilters.Select(Mapper.Map<SerializableConditionalAnalysisFilter>)
                : new List<SerializableConditionalAnalysisFilter>();
        }

        private static IEnumerable<SystemSetting> MapSettingsFromDictionary(Dictionary<string, string> sourceDictionary)
        {
            // Lazily rebuilds each setting from its key and string value through
            // SystemSettingBuilder.
            return sourceDictionary.Select(kvp=> SystemSettingBuilder.BuildSetting(kvp.Key, kvp.Value));
        }

        private static bool MapIsManagementReporting(SerializeableFieldDefinition source)
        {
            // An explicit flag in the file wins. Only when it is absent is the answer inferred
            // from the field type, using exact, case-sensitive string comparison. For example, a
            // null flag with FieldType "Classification" gives true, while "classification" gives
            // false.
            if (source.IsForManagementReporting.HasValue)
            {
                return source.IsForManagementReporting.Value;
            }
            // Backwards compatible
            return source.FieldType == "First value classification"
                   || source.FieldType == "All values classification"
                   || source.FieldType == "Classification"
                   || source.FieldType == "Manual markup";
        }
    }
}
