namespace CydeTec.Model.Scheduling
{
    /// <summary>
    /// Identifies the priority of a task.
    /// </summary>
    public enum TaskPriority
    {
        /// <summary>
        /// High is zero and so is also the default value for this type.
        /// </summary>
        High,
        Normal,
        Low
    }
}
