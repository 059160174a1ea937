using System.ComponentModel;

namespace CydeTec.Model.Indexing
{
    /// <summary>
    /// Values start at 1, so 0 is never a valid action.
    /// </summary>
    public enum IndexAction
    {
        Add = 1,
        Delete = 2,
        Schedule = 3,
        Classify = 4,

        [Description("Schedule Index Export")]
        ScheduleIndexExport = 5,

        [Description("Apply Configuration")]
        ApplyTemplate = 6,

        /// <summary>
        /// Applying Windows security of the indexed locations to Files...
        /// </summary>
        [Description("Apply Security")]
        ApplySecurity = 7
    }
}
