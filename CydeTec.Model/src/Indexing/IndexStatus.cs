namespace CydeTec.Model.Indexing
{
    /// <summary>
    /// How far an index has been processed. The order of the members matters: implicit values run
    /// 0, 1, 2.
    /// </summary>
    public enum IndexStatus
    {
        /// <summary>
        /// Only containers, no files
        /// </summary>
        NoChanges,

        /// <summary>
        /// only fieldvalues added, no new containers or files
        /// </summary>
        ReclassificationOnly,

        /// <summary>
        /// classifications are done together with containers and files addition/removal. It means all data are fully processed.
        /// </summary>
        FullyProcessed

        /* 
                 * everything added; previous state: File Analyzing - will be in queue; if processing fails -> failed
                 * When classification is scheduled after Analyzing of is Complete -> also previous state should be File Analyzed
                 * After the processed status classification is done (ReclassificationOnly -> else ready before indexing)
                 * Processed -> is possible to schedule index export after all jobs are processed (reclassification/Processed/processeed with error)
                 */
    }
}
