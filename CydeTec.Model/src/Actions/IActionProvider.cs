namespace CydeTec.Model.Actions
{
    /// <summary>
    /// Factory that builds the IAction matching an action context.
    /// </summary>
    public interface IActionProvider
    {
        /// <summary>
        /// Factory method for creating an action to be executed.
        /// </summary>
        /// <param name="actionContext">Context in which the action will execute.</param>
        /// <returns>Action to be executed.</returns>
        IAction Create(IActionContext actionContext);
    }
}
