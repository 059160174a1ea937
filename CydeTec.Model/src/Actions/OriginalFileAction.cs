namespace CydeTec.Model.Actions
{
    /// <summary>
    /// What happens to the source file after migration; NotInitialized is zero, the default.
    /// </summary>
    public enum OriginalFileAction
    {
        NotInitialized,
        Keep,
        Shortcut,
        Remove,
        /// <summary>
        /// The same as NotInitialized: the original file is left as it is.
        /// </summary>
        NoAction = NotInitialized
    }
}
