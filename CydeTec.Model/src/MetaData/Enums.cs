using System;
using System.ComponentModel;

namespace CydeTec.Model.MetaData
{
    /// <summary>
    /// Type of change that we detected in field values
    /// </summary>
    public enum FieldType
    {
        /// <summary>
        /// 0 means not set; the other members follow implicitly from 1.
        /// </summary>
        Uninitialized = 0,

        [Description("Any matching rules")]
        AnyMatchingRules,

        [Description("Best matching rule")]
        BestMatchingRule, 

        [Description("All values classification")]
        AllValuesClassification,

        [Description("Manual markup")]
        ManualMarkup,

        [Description("First value classification")]
        FirstValueClassifcation,

        [Description("Proximity matching rules")]
        MultipleMatchingRules,
        /// <summary>
        /// Not a field type; dropped when looking fields up by type.
        /// </summary>
        Invalid = -1
    }

    public enum FieldMatchingMode
    {
        Uninitialized,
        FirstValues,
        MostCommonValues,
        AllValues,
        NotApplicable
    }

    /// <summary>
    /// The values leave gaps (1, 3, 5), so stored numbers must match these exactly and must not be
    /// renumbered.
    /// </summary>
    public enum IfValueMissingOrInvalid
    {
        Uninitialized = 0,
        UseDefault = 1,
        DoNotSet = 3,
        Fail = 5,
        Unknown = Uninitialized
    }

    public enum IfUpdatingExistingData
    {
        Uninitialized = 0,
        Retain = 1,
        Replace = 2,
        Append = 3,
        Unknown = Uninitialized
    }

    /// <summary>
    /// The values leave gaps (1, 5, 10); stored numbers must match.
    /// </summary>
    public enum IfFieldMissing
    {
        Uninitialized = 0,
        Create = 1,
        Ignore = 5,
        Fail = 10,
        Unknown = Uninitialized
    }
    
    public enum MappingSourceType
    {
        NotInitialized,
        CalculatedField,
        BasicMetadata,
        AllBasicMetadata,
        None = NotInitialized
    }

    /// <summary>
    /// Basic properties run 1 to 7; extended properties start at 64, so new basic ones can be added
    /// without clashing.
    /// </summary>
    public enum BasicMetadataProperties
    {
        NotInitialized=0,
        FolderPath=1,
        FileName=2,
        Extension=3,
        Size=4,
        DuplicateId=5,
        ContentDuplicateId=6,
        DuplicationStatus=7,

        // Extended Props        
        FileFormat=64,
        CreatedDate=65,
        LastAccessedDate=66,
        LastModifiedDate=67,
        FileOwner=68,
        Themes=69,
        SummarySentences=70
    }

    /// <summary>
    /// Options are combined as bits; for example MandatoryFields|LoadRules = 3.
    /// </summary>
    [Flags]
    public enum FieldFilteringOptions
    {
        None = 0,
        MandatoryFields = 1, // If this is switched off, we can't use the reporting options below
        LoadRules = 2, 
                            // End requires mandatory fields
        ReportingFields = 4, // This is a flag used to exclude hidden fields from the reporting options in creating a report
                            // This must not be set when creating the configuration option, it simply restricts the fields allowed to select.

        FieldsUsedInIndexesPlusMarkup = 8,
        ExcludeUnlicensedFields = 16,
        ExcludeMarkupFields = 32,
        ClassificationFields = 64, // analyze and classify

                                                                // rules
        ExcludePatternMatch = 128,      // boolean flag - exclude pattern match
        ExcludeKeywordMatch = 256,      // boolean flag - exclude keyword match
        ExcludeProximityMatch = 512,    // boolean flag - exclude proximity match
        ExcludeTextPatternMatch = 1024, //boolean flag - exclude text pattern match

        OnlyExcludedFields = 2048
    }

    /// <summary>
    /// Data types are distinct bits, so a rule can accept several at once.
    /// </summary>
    [Flags]
    public enum RuleDataType
    {
        NotInitialized = 0,

        String = 1 << 0,

        Integer = 1 << 1,

        Decimal = 1 << 2,

        [Description("Local Date")]
        LocalDate = 1 << 3,

        [Description("Any Date")]
        AnyDate = 1 << 4,

        [Description("Credit Card")]
        CreditCard = 1 << 5,

        [Description("IBAN Code")]
        BankAccountIban = 1 << 6,
        
        [Description("Swift Code")]
        BankAccountSwift = 1 << 7,
        
        /// <summary>
        /// National Identifier covers National Identity Numbers, Tax file numbers and social security numbers
        /// </summary>
        [Description("National Identifier")]
        NationalIdentifier = 1 << 8,

        /// <summary>
        /// Column types of exported tables only (read by the IO exports); extraction rules do not
        /// use them.
        /// </summary>
        ENUM = 1 << 9,

        URI = 1 << 10,

        TagGroup = 1 << 11,

        TagSelect = 1 << 12,

        Tolerance = 1 << 13,
    }

    public enum ExtractionRulePropertyGroupType
    {
        Uninitialized = 0,
        WindowsFileProperty = 1,
        SharepointProperty = 2,
        ExifFileProperty = 3,
        MicrosoftOfficeProperty = 4,
        EmailFileProperty = 5,
        ExchangeProperty = 6
    }
}
