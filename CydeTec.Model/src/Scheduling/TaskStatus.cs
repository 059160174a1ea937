namespace CydeTec.Model.Scheduling
{
    /// <summary>
    /// Identifies the status of a task in the system.
    /// </summary>
    public enum TaskStatus: byte
    {
        /// <summary>
        /// Task has been requested to start running instantly.
        /// </summary>
        Run = 9,
        /// <summary>
        /// Task is running now.
        /// </summary>
        Running = 10,

        /// <summary>
        /// Task has been requested to pause immediately.
        /// </summary>
        Pause = 19,
        /// <summary>
        /// Task has been paused.
        /// </summary>
        Paused = 20,

        /// <summary>
        /// Task has been requested to stop after the current items are complete.
        /// </summary>
        Stop = 29,

        /// <summary>
        /// Task is waiting for agent resources to become available.
        /// </summary>
        Queued = 30,
        /// <summary>
        /// Task is scheduled for a set time.
        /// </summary>
        Scheduled = 40,
        /// <summary>
        /// Task is not scheduled to be run.
        /// </summary>
        Unscheduled = 50,
        // The next four numbers are chosen so the ordering comparisons in TaskData hold: every
        // status below Completed is active, Cancelled and later count as incomplete, RetryDelayed
        // and later (UserTerminated, LicenseError, Error) count as errors, and Scheduled lies at or
        // below CompletedWithErrors.
        /// <summary>
        /// Task finished successfully.
        /// </summary>
        Completed = 60,
        /// <summary>
        /// Task finished, but some items failed.
        /// </summary>
        CompletedWithErrors = 61,
        /// <summary>
        /// Task was cancelled before it finished.
        /// </summary>
        Cancelled = 62,
        /// <summary>
        /// Task failed and waits to be retried later.
        /// </summary>
        RetryDelayed = 100,
        /// <summary>
        /// Task was terminated by user after it was running.
        /// </summary>
        UserTerminated = 128,
        /// <summary>
        /// Task was terminated because too many references are being processed part way through.
        /// </summary>
        LicenseError = 192,
        /// <summary>
        /// Task encountered an error during processing.
        /// </summary>
        Error = 255
    }
}
