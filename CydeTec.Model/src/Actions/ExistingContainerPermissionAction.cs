namespace CydeTec.Model.Actions
{
    /// <summary>
    /// Action to take when the target container exists already.
    /// </summary>
    public enum ExistingContainerPermissionAction
    {
        /// <summary>
        /// Chooses between stopping, reusing or merging when the target container already exists.
        /// </summary>
        Uninitialized = 0,
        Abort = 1,
        UseExisting = 2,
        Merge = 3,
        None = Uninitialized
    }
}
