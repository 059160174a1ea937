using System;

namespace CydeTec.Model.Actions.Transformation
{
    /// <summary>
    /// Uninitialized is 0; Remove is 1 and Replace is 5, values that must be kept when persisted.
    /// </summary>
    public enum TransformationAction
    {
        Uninitialized,
        Remove = 1,
        Replace = 5
    }

    /// <summary>
    /// Flags, so File | Folder (3) targets both.
    /// </summary>
    [Flags]
    public enum TransformationTarget
    {
        /// <summary>
        /// The Uninitialized
        /// </summary>
        Uninitialized = 0,

        /// <summary>
        /// The File
        /// </summary>
        File = 1,

        /// <summary>
        /// The Folder
        /// </summary>
        Folder = 2
    }
}
