using CydeTec.Model.Actions.ActionData;

namespace CydeTec.Model.Actions
{
    /// <summary>
    /// One executable action created by an IActionProvider for an action context.
    /// </summary>
    public interface IAction
    {
        /// <summary>
        /// Executes the action.
        /// </summary>
        /// <param name="entity">The reporting database containing the archive.</param>
        /// <returns>True if execution was successfull, false otherwise.</returns>
        bool Execute(ActionDataEntity entity);

        /// <summary>
        /// Flushes any residual data.
        /// </summary>
        void Flush();
    }
}
