/*
 * Defines two enums: RestrictionReason, a flags set giving why a page is restricted, and
 * RestrictionType, the restricted feature itself.
 */
using System;

namespace CydeTec.Model.UI
{
  /// <summary>
  /// Under [Flags], NotInitialized is 0, Role is 1 and License is 2, so Role | License gives 3;
  /// Unknown is only an alias for 0.
  /// </summary>
  [Flags]
  public enum RestrictionReason
  {
    NotInitialized,
    Role,
    License,
    Unknown = NotInitialized
  }

  /// <summary>
  /// Members take implicit values counted from 0 in order, so Actions is 2; inserting one mid-list
  /// renumbers every later member.
  /// </summary>
  public enum RestrictionType
  {
    NotInitialized,   
    Unlicensed, //Only used for reporting!
    Actions,
    Analysis,
    Enterprise,

    CreateReports,
    CreateClassification,

    PublishClassification,

    ManagementReports,
    ScheduleIndex,

    CreateExtractionRules,
    EditExtractionRules,
    ImportExtractionRules,
    CreateFields,
    EditFields,
    ImportFields,

    EmbeddedPropertiesCollection,
    RepositoryPropertyCollection,

    ContentTextPatternMatch,
    PathTextPatternMatch,
    ProximityMatch,
    KeywordMatch,

    ImportClassifications,
    CreateClassifications,
    EditClassifications,

    ExportImportFileListAndMetadata,
    ReportNotification,

    MarkupAction,
    DeleteAction,
    MigrateAction,
    UpdateAction,
    QuarantineAction,
    MappingSetAction,
    CharacterMappingAction,

    IndexExport,
    IndexImport,
    ContentDuplication,
    ThemesAndSummaries,

    ClassificationMigration,
    WorkPackages,
    CyberArkAIM

    //Leave new entires appended at the end
  }
}
