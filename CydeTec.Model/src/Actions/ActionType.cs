/*
 * Lists the kinds of action that can be performed, each with an explicit number. Description
 * attributes supply display names, so Move shows as "Migrate by Location" and Migrate as "Migrate
 * by Field". Uninitialized is 0, which is also the enum's default value.
 */
using System.ComponentModel;

namespace CydeTec.Model.Actions
{
    /// <summary>
    /// Type of action that can be performed.
    /// </summary>
    public enum ActionType
    {
        Uninitialized = 0,

        Delete = 1,

        [Description("Migrate by Location")]
        Move = 2,

        [Description("Delete via Duplication Cleanser")]
        DeleteDuplicate = 4,

        [Description("Ignore in Duplication Cleanser")]
        IgnoreDuplicate = 5,

        [Description("Migrate by Field")]
        Migrate = 6,

        [Description("Update Metadata")]
        UpdateMetadata = 7,

        Markup = 8,

        /// <summary>
        /// Numbering jumps from 8 to 16 here, so any new member needs an explicit value that avoids
        /// the existing ones.
        /// </summary>
        [Description("File List Export")]
        FileListExport = 16,

        [Description("File List")]
        FileList = 17,

        [Description("Data Table")]
        DataTable = 18,

        [Description("Data Table Export")]
        DataTableExport = 19,

        [Description("Container List")]
        ContainerList = 20,

        [Description("Container List Export")]
        ContainerListExport = 21
    }
}
