namespace CydeTec.Model.Analysis
{
    /// <summary>
    /// Count is the number of matching folders and FileCount is the number of files they hold. In
    /// the example three folders hold four files.
    /// </summary>
    public class FolderAnalysisTerm : AnalysisTerm
    {
        internal FolderAnalysisTerm()
        { }

        /// <summary>
        /// The count of the number of files that the folders correponding to this term appear in for the current search
        /// <example>
        /// Count   -> 3                File Counts -> 4
        /// Name    -> PROD/QA/P1       FSYST_NUM   -> 1102565
        /// Name    -> PROD/QA/P2       FILEID      -> C:/FILE1.DOC
        /// Name    -> PROD/QA/P4       FILEID      -> C:/FILE2.DOC
        ///                             FILEID      -> C:/FILE2.DOC
        ///                             FILEID      -> C:/FILE3.DOC
        ///                             FILEID      -> C:/FILE4.DOC
        /// </example>
        /// </summary>
        /// <remarks>
        /// This is a good example of an object that is a) confusing (see above) and b) 
        /// interlinked to other objects but has no relationship to them via an object ID
        /// </remarks>
        public int FileCount { get; set; }
    }
}
