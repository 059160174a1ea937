/*
 * Registers AutoMapper maps that turn database rows and incoming DTOs into the model's index
 * templates, extraction rules, field definitions and storage tiers. The constructor only declares
 * maps. The private helpers run later, while a mapping executes, and most of them call the static
 * Mapper to reuse maps declared here, so this profile must be loaded into that configuration. Many
 * database maps finish in AfterMap callbacks that parse argument or config strings after ordinary
 * member copying. DTO maps stamp DateModified or LastChanged with the current UTC time, so mapping
 * the same DTO twice gives different stamps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CydeTec.Core;
using CydeTec.Core.StringUtils;
using CydeTec.Model.Analysis;
using CydeTec.Model.Configuration;
using CydeTec.Model.Data.DbModel;
using CydeTec.Model.Indexing;
using CydeTec.Model.Indexing.Dto;
using CydeTec.Model.MetaData;
using CydeTec.Model.MetaData.Dto;
using CydeTec.Model.StorageTiering;
using CydeTec.Model.StorageTiering.Dto;
using CydeTec.Model.Topology;
using AutoMapper;

namespace CydeTec.Model
{
    /// <summary>
    /// Defines translations of source objects (from a DB or DTO) into destination objects for client consumption.
    /// </summary>
    public class AutoMapperModelProfile : Profile
    {
        /// <summary>
        /// Nothing is converted here. In the database index-template map that follows, null
        /// collections become empty lists, so callers can enumerate AnalysisTypes,
        /// MetadataFieldIds, filters and extensions without null checks.
        /// </summary>
        public AutoMapperModelProfile()
        {
            // Database mappings 
            CreateMap<DbIndexTemplate, IndexTemplate>()
                .ForMember(m => m.AnalysisTypes, opt => opt.MapFrom(db => db.AnalysisTypes ?? new List<AnalysisType>()))
                .ForMember(m => m.MetadataFieldIds, opt => opt.MapFrom(db => db.MetadataFieldIds ?? new List<int>()))
                .ForMember(m => m.ConditionalAnalysisFilters, opt => opt.MapFrom(db => db.ConditionalAnalysisFilters ?? new List<ConditionalAnalysisFilter>()))
                .ForMember(m => m.ExtensionsForAnalysis, opt => opt.MapFrom(db => db.ExtensionsForAnalysis ?? new List<FileExtension>()));

            // Index Template Dto Mappings
            CreateMap<IndexTemplateDto, IndexTemplate>()
                .ForMember(m => m.DateModified, opt => opt.MapFrom(_ => DateTime.UtcNow))
                .ForMember(m => m.ExtensionsForAnalysis, opt => opt.MapFrom(dto => MapExtensions(dto.ExtensionsForAnalysis)))
                .ForMember(m => m.ConditionalAnalysisFilters, opt => opt.MapFrom(dto => MapConditionalAnalysisFilters(dto.ConditionalAnalysisFilter)))
                .ForMember(m => m.Options, opt => opt.MapFrom(dto => dto.AllOptions));

            // The DTO's Type is cast straight to the enum. MapConditionalAnalysisFilters reaches
            // this map only when Type is above zero, and a number with no matching enum member
            // still casts without error.
            CreateMap<ConditionalAnalysisFilterDto, ConditionalAnalysisFilter>()
               .ForMember(m => m.Type, opt => opt.MapFrom(dto => (ConditionalAnalysisFilterType) dto.Type));

            // Extraction Rule database to view model mappings
            CreateMap<DbExtractionRule, RegexRule>()
                .ForMember(m => m.Class, opt => opt.MapFrom(db => db.ClassName))
                .AfterMap((db, m) => m.ParseExtractionArguments(db.Args));

            // KeywordRule and PropertyRule repeat the RegexRule pattern: ClassName fills Class,
            // then ParseExtractionArguments reads Args after the other members have been copied.
            CreateMap<DbExtractionRule, KeywordRule>()
                .ForMember(m => m.Class, opt => opt.MapFrom(db => db.ClassName))
                .AfterMap((db, m) => m.ParseExtractionArguments(db.Args));

            CreateMap<DbExtractionRule, PropertyRule>()
                .ForMember(m => m.Class, opt => opt.MapFrom(db => db.ClassName))
                .AfterMap((db, m) => m.ParseExtractionArguments(db.Args));

            // Rows mapped as single- or multi-value rules always get the String data type,
            // whatever the row holds. MapMultiValueFieldRules decides which of the two is used for
            // a storage rule.
            CreateMap<DbExtractionRule, SingleValueRule>()
                .ForMember(m => m.DataType, opt => opt.MapFrom(_ => RuleDataType.String));

            CreateMap<DbExtractionRule, MultiValueRule>()
                .ForMember(m => m.DataType, opt => opt.MapFrom(_ => RuleDataType.String));

            // This is a plain member copy, and no argument parsing runs for skeleton rules.
            CreateMap<DbExtractionRule, SkeletonRule>();

            // Field Definition database model mappings 
            CreateMap<DbFieldDefinition, RuleFieldDefinition>()
                .AfterMap((db, m) => m.ParseConfigString(db.ConfigString));

            // ValueRule and StorageRule are skipped during member copying and set in AfterMap.
            // Choosing the storage rule type and linking the value rule both need Rules to be
            // populated first.
            CreateMap<DbFieldDefinition, MultiValueRuleFieldDefinition>()
                .ForMember(db => db.ValueRule, opt => opt.Ignore())
                .ForMember(db => db.StorageRule, opt => opt.Ignore())
                .AfterMap((db, m) =>
                    {
                        m.ParseConfigString(db.ConfigString);
                        // This runs after config parsing, and it relies on destination.Rules
                        // already holding the mapped rules, because the value rule is looked up
                        // there by Id.
                        MapMultiValueFieldRules(db, m);
                    });

            CreateMap<DbFieldDefinition, MarkupFieldDefinition>()
                .ForMember(m => m.IsForMarkup, opt => opt.MapFrom(_ => true))
                .AfterMap((db, m) => m.ParseConfigString(db.ConfigString));

            // IsForClassification is forced to false here and in the DTO map, regardless of what
            // the source carries.
            CreateMap<DbFieldDefinition, ClassificationFieldDefinition>()
                .ForMember(m => m.IsForClassification, opt => opt.MapFrom(_ => false))
                .AfterMap((db, m) => m.ParseConfigString(db.ConfigString));

            // Extraction Rule DTO to view model mappings
            CreateMap<ExtractionRuleDto, SkeletonRule>();

            // Expression is trimmed, so it must be non-null on the DTO. LastChanged is set to the
            // mapping time rather than copied.
            CreateMap<ExtractionRuleDto, RegexRule>()
                .ForMember(m => m.Class, opt => opt.MapFrom(dto => dto.Type))
                .ForMember(m => m.Expression, opt => opt.MapFrom(dto => dto.Expression.Trim()))
                .ForMember(m => m.LastChanged, opt => opt.MapFrom(_ => DateTime.UtcNow));

            // CaseSensitive, Expression and Keywords are not copied from the DTO. Only the
            // AfterMap below fills either Keywords or ExtractionArguments, never both.
            CreateMap<ExtractionRuleDto, KeywordRule>()
                .ForMember(m => m.Class, opt => opt.MapFrom(dto => dto.Type))
                .ForMember(m => m.LastChanged, opt => opt.MapFrom(_ => DateTime.UtcNow))
                .ForMember(m => m.CaseSensitive, opt => opt.Ignore())
                .ForMember(m => m.Expression, opt => opt.Ignore())
                .ForMember(m => m.Keywords, opt => opt.Ignore())
                .AfterMap((dto, m) =>
                    {
                        // Keywords take precedence; KeywordArgs is used when Keywords is null or
                        // empty, as MetaDataBuilder's check allows.
                        if (dto.Keywords != null && dto.Keywords.Any())
                        {
                            // Each KeywordDto goes through the KeywordDto-to-Keyword map. Select
                            // is lazy, so that conversion runs each time Keywords is enumerated
                            // rather than once here.
                            m.Keywords = dto.Keywords.Select(Mapper.Map<Keyword>);
                        }
                        else
                        {
                            // Deprecated scenario in favor of 'Keywords'. Handle defensively in case 'Keywords' are blank.
                            m.ExtractionArguments = dto.KeywordArgs;
                        }
                    });
            
            // Term must be non-null because Trim is called on it. Surrounding whitespace is
            // removed before CollapseWhiteSpace is applied.
            CreateMap<KeywordDto, Keyword>()
                .ForMember(m => m.Term, opt => opt.MapFrom(dto => dto.Term.Trim().CollapseWhiteSpace()))
                .ForMember(m => m.Synonyms, opt => opt.MapFrom(dto => dto.Synonyms));

            // Property and CustomPropertyGroup are built only from positive IDs. A missing
            // reference or an Id of zero or below leaves them null. Only the Id is carried over,
            // and the group is created with a null second argument.
            CreateMap<ExtractionRuleDto, PropertyRule>()
                .ForMember(m => m.Class, opt => opt.MapFrom(dto => dto.Type))
                .ForMember(m => m.LastChanged, opt => opt.MapFrom(_ => DateTime.UtcNow))
                .ForMember(m => m.Property, opt => opt.MapFrom(dto => dto.Property != null && dto.Property.Id > 0
                    ? new BasicExtractionRuleProperty(dto.Property.Id)
                    : null))
                .ForMember(m => m.CustomPropertyGroup, opt => opt.MapFrom(dto => dto.PropertyGroup != null && dto.PropertyGroup.Id > 0
                    ? new ExtractionRulePropertyGroup(dto.PropertyGroup.Id, null)
                    : null));

            // Field Definition DTO to view model mappings
            CreateMap<FieldDefinitionDto, RuleFieldDefinition>()
                .ForMember(m => m.FieldType, opt => opt.MapFrom(dto => dto.Type))
                .ForMember(m => m.Rules, opt => opt.MapFrom(dto => MetaDataBuilder.BuildSkeletonRules(dto.Rules)));

            // Rules become skeleton rules through MetaDataBuilder. ValueRule comes from
            // MapFieldDtoValueRule, which reads dto.ValueRule.Id directly, so the DTO's ValueRule
            // must be present.
            CreateMap<FieldDefinitionDto, MultiValueRuleFieldDefinition>()
                .ForMember(m => m.FieldType, opt => opt.MapFrom(dto => dto.Type))
                .ForMember(m => m.Rules, opt => opt.MapFrom(dto => MetaDataBuilder.BuildSkeletonRules(dto.Rules)))
                .ForMember(m => m.ValueRule, opt => opt.MapFrom(dto => MapFieldDtoValueRule(dto.ValueRule)));

            // Choices are sorted and kept only for restricted fields. For example, IsRestricted
            // true with [b, a] gives [a, b], while false gives null even when choices were sent.
            CreateMap<FieldDefinitionDto, MarkupFieldDefinition>()
                .ForMember(m => m.FieldType, opt => opt.MapFrom(dto => dto.Type))
                .ForMember(m => m.IsForMarkup, opt => opt.MapFrom(_ => true))
                .ForMember(m => m.Choices, opt => opt.MapFrom(dto => dto.IsRestricted ? dto.Choices.OrderBy(c => c).ToList() : null));

            // The DTO's TaxonomyNode is copied into TaxonomyPath.
            CreateMap<FieldDefinitionDto, ClassificationFieldDefinition>()
                .ForMember(m => m.FieldType, opt => opt.MapFrom(dto => dto.Type))
                .ForMember(m => m.IsForClassification, opt => opt.MapFrom(_ => false))
                .ForMember(m => m.TaxonomyPath, opt => opt.MapFrom(dto => dto.TaxonomyNode));

            // Storage Tiering DbModel to View model projections 
            CreateMap<DbStorageTier, StorageTier>()
                .ForMember(m => m.Id, opts => opts.MapFrom(db => db.stid))
                .ForMember(m => m.ContainerIds, opts => opts.MapFrom(db => 
                    (db.ContainerInfoes.Any()) 
                    ? db.ContainerInfoes.Select(c => c.rid).ToList()
                    : null))
                .ForMember(m => m.TotalSize, opts => opts.MapFrom(db => 
                    (db.ContainerInfoes.Any())
                    ? db.ContainerInfoes.Sum(c => c.AggregateSize)
                    : 0));
            
            // Storage Tiering DTO to View model projections
            CreateMap<StorageTierDto, StorageTier>()
                .ForMember(m => m.ItemCost, opts => opts.MapFrom(dto => dto.ItemCostRaw));

        }

        /// <summary>
        /// Each string becomes one FileExtension, kept in source order, and the result is
        /// materialised with ToList.
        /// </summary>
        private static IEnumerable<FileExtension> MapExtensions(IEnumerable<string> sourceList)
        {
            // Null and empty input both yield null rather than an empty list, unlike the database
            // map, which substitutes empty lists.
            if (sourceList == null || !sourceList.Any())
            {
                return null;
            }

            return sourceList.Select(ext => new FileExtension
            {
                Extension = ext
            }).ToList();
        }

        /// <summary>
        /// The DTO carries a single filter, so the result holds at most one entry.
        /// </summary>
        private static IEnumerable<ConditionalAnalysisFilter> MapConditionalAnalysisFilters(ConditionalAnalysisFilterDto dto)
        {
            var filters = new List<ConditionalAnalysisFilter>();

            // A Type of zero or below means no filter is set, and an empty list is returned rather
            // than null.
            if (dto == null || dto.Type <= 0)
            {
                return filters;
            }

            // FieldId is checked only once a real filter type is present.
            Guard.ArgumentNotGreaterThanZero(dto.FieldId, "dto.FieldId");
            // This goes through the ConditionalAnalysisFilterDto map, which casts Type to the
            // enum.
            filters.Add(Mapper.Map<ConditionalAnalysisFilter>(dto));
            return filters;
        }

        /// <summary>
        /// Sets the source and target for links between multi-value field rules.
        /// </summary>
        private static void MapMultiValueFieldRules(DbFieldDefinition source, MultiValueRuleFieldDefinition destination)
        {
            // A null ValueRule on the row selects the multi-value storage form. Otherwise the
            // single-value form is used and the value rule is linked, where Single throws unless
            // exactly one mapped rule has that Id.
            if (source.ValueRule == null)
            {
                // The destination StorageRule prop in the model has a value type of MultiValue for now to ensure the UI can
                // support a single *or* multi-value storage rule for extracted metadata.
                destination.StorageRule = Mapper.Map<MultiValueRule>(source.StorageRule);
            }
            else
            {
                // We are dealing with a single-value storage rule, which we must handle as a single-value rule.
                destination.StorageRule = Mapper.Map<SingleValueRule>(source.StorageRule);

                // We have to link the destination storage and value rules so our PUT request sends the correct ID
                destination.ValueRule = destination.Rules.Single(r => r.Id == source.ValueRule.Id);
            }
        }

        /// <summary>
        /// An Id of zero or below returns null, which leaves the field's ValueRule unset. dto
        /// itself must not be null, since its Id is read directly.
        /// </summary>
        private static ExtractionRule MapFieldDtoValueRule(ExtractionRuleDto dto)
        {
            // This method pulls the value rule ID from the Dto attached to a field definition
            // and uses it to configure an ExtractionRule (in our case a skeleton rule)
            if (dto.Id <= 0)
                return null;

            // Only a SkeletonRule is built, using the plain ExtractionRuleDto-to-SkeletonRule map,
            // so no Class, Expression or timestamp handling applies.
            return Mapper.Map<SkeletonRule>(dto);
        }
        
    }
}
