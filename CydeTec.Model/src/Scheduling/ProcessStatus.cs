/*
 * Lists the possible outcomes of a process run within a task. Each value carries a Description
 * attribute with its text label. Uninitialized is the default value 0 and its label is only a
 * dash.
 */
using System.ComponentModel;

namespace CydeTec.Model.Scheduling
{
    /// <summary>
    /// Identifies the outcome of a process run as part of a task.
    /// </summary>
    public enum ProcessStatus
    {
        [Description("-")]
        Uninitialized,

        [Description("Could Not Start")]
        CouldNotStart,

        [Description("In Progress")]
        InProgress,

        /// <summary>
        /// The label here reads User Cancelled, so it differs from the member name.
        /// </summary>
        [Description("User Cancelled")]
        UserTerminated,

        [Description("Error")]
        ErrorTerminated,

        [Description("Complete")]
        Completed,

        [Description("License Error")]
        LicenseErrorTerminated,

        [Description("Verification failure")]
        VerificationFailed,

        [Description("Stopped by Constraint")]
        StoppedByConstraint
    }
}
