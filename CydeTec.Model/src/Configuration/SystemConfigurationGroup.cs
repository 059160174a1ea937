/*
 * Declares three enums: configuration groups, health flag types and setting types. Each uses zero
 * for uninitialized and explicit numbers after that.
 */
namespace CydeTec.Model.Configuration
{
    public enum SystemConfigurationGroup
    {
        Uninitialized = 0,
        DiscoveryEngine = 1,
        Reporting = 3,
        Hidden = 4,
        IndexTemplate = 6,
        IndexTemplateAnalysis = 7,
        ReportingDatabase = 8,
        ReportingActions = 9,
        ManagementReporting = 10
    }

    public enum SystemHealthFlagType
    {
        Uninitialized = 0,
        /// <summary>
        /// SchedulerHeartBeat is the only non-zero health flag type.
        /// </summary>
        SchedulerHeartBeat = 1
    }

    /// <summary>
    /// The numbers do not line up with SystemConfigurationGroup. For example, ReportingDatabase is
    /// 8 there and 10 here.
    /// </summary>
    public enum SystemSettingType
    {
        Uninitialized = 0,
        SystemConfiguration = 1,
        ReportingConfiguration = 4,
        Hidden = 5,
        IndexTemplateOption = 7,
        IndexTemplateAnalysisOption = 8,
        IndexTemplateAnalysisTypeOption = 9,
        ReportingDatabase = 10,
        ReportingActions = 11,
        Management = 12
    }
}
