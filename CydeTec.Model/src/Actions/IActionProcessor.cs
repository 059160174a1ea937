using CydeTec.Model.Providers.Security;
using CydeTec.Model.Scheduling;

namespace CydeTec.Model.Actions
{
    /// <summary>
    /// Processes an Action Config against batches retrieved from a data store.
    /// </summary>
    public interface IActionProcessor
    {
        /// <summary>
        /// Gets the task process status to be reported to calling code.
        /// </summary>
        ProcessStatus TaskProcessStatus { get; }

        /// <summary>
        /// Initializes the action in the passed in context.
        /// </summary>
        /// <param name="context">The context.</param>
        void InitializeAction(IActionContext context);

        /// <summary>
        /// Creates a snapshot of the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="windowsGroupProvider">The windows group provider.</param>
        void CreateSnapshot(IActionContext context, IWindowsGroupProvider windowsGroupProvider);

        /// <summary>
        /// Processes the action.
        /// </summary>
        /// <param name="context">The context.</param>
        void ProcessAction(IActionContext context);
    }
}
