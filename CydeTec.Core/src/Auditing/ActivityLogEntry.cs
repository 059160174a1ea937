namespace CydeTec.Core.Auditing
{
    /// <summary>
    /// One activity recorded against a task process. The model only passes entries on to the
    /// repository and keeps them on the process history.
    /// </summary>
    public class ActivityLogEntry
    {
    }
}
