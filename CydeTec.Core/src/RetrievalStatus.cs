namespace CydeTec.Core
{
    /// <summary>
    /// How far the retrieval (skim) of a container's data has got. The number is stored (a byte
    /// column), so values must not change. They are chosen so that the model's comparisons hold:
    /// 0 is unset (status reports reject &lt;= 0); a reset is allowed from HasMetadata on
    /// (&gt;= HasMetadata); a container counts as skimmed below Analysing unless Completed or
    /// CompletedWithWarning (NotStarted skimmed, Completed not).
    /// </summary>
    public enum RetrievalStatus
    {
        Unassigned = 0,
        NotStarted = 1,
        HasMetadata = 2,
        Completed = 3,
        CompletedWithWarning = 4,
        Analysing = 5
    }
}
