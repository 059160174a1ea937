namespace CydeTec.Model.Reporting
{
    /// <summary>
    /// Unanalyzed is negative, so "not yet analysed" stays separate from Unknown, which is 0.
    /// </summary>
    public enum DuplicationStatus
    {
        Unanalyzed      = -2,
        Unknown         = 0,
        NotDuplicated   = 1,
        Empty           = 2,
        Master          = 3,
        FileDuplicate   = 4,  // 1st file analysis only
        ContentDuplicate= 5  // AFTER 2nd file analysis (and onwards)
    }
}
