namespace CydeTec.Model.Scheduling
{
    /// <summary>
    /// Identifies how a task is moved within the queue.
    /// </summary>
    public enum ReorderQueueAction
    {
        /// <summary>
        /// Starts at 1, so a default value of zero is not a valid reorder action.
        /// </summary>
        MoveToTop = 1,
        MoveUp,
        MoveDown,
        MoveToBottom
    }
}
