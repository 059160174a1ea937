/*
 * Category values that logger extensions attach to NLog events as the Category property.
 */
namespace CydeTec.Core.Logging
{
    public enum ANLoggingCategory
    {
        Performance = 1,
        Milestone = 2,
        /// <summary>
        /// Marks Trace-level timing rows whose fields are joined with pipes.
        /// </summary>
        TracePerformance = 3,
        
    }
}
