namespace CydeTec.Model.Actions
{
    /// <summary>
    /// Which empty containers are cleaned up after an action.
    /// </summary>
    public enum CleanUpContainerAction
    {
        /// <summary>
        /// Created limits cleanup to containers the action made itself.
        /// </summary>
        None = 0,
        Created = 1,
        All = 2
    }
}
