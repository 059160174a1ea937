namespace CydeTec.Core
{
    /// <summary>
    /// Something that reports how far its work has got.
    /// </summary>
    public interface IReportProgress
    {
        event ProgressEventHandler ProgressEvent;
    }
}
