/*
 * Named bundles of licensed features, one bit per pack, so packs combine by bitwise OR:
 * DiscoveryCenter | Automation is 2 | 64 = 66. Custom is bit 0, NotInitialized (zero) means no
 * pack, and Description attributes supply display names.
 */
using System;
using System.ComponentModel;

namespace CydeTec.Model.Licensing
{
    [Flags]
    public enum FeaturePack
    {
        [Description("Not Initialized")]
        NotInitialized = 0,

        [Description("Custom Pack")]
        Custom = 1 << 0,

        [Description("Discovery Center")]
        DiscoveryCenter = 1 << 1,

        [Description("Delete And Quarantine")]
        DeleteAndQuarantine = 1 << 2,

        [Description("Tag And Migrate")]
        TagAndMigrate = 1 << 3,
        
        [Description("Text Analysis")]
        TextAnalysis = 1 << 4,

        [Description("Custom Rules")]
        CustomRules = 1 << 5,

        [Description("Automation")]
        Automation = 1 << 6,

        [Description("Management Reporting")]
        ManagementReporting = 1 << 7
    }
}
