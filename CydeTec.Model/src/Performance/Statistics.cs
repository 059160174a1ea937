using System;
using System.Collections.Generic;
using CydeTec.Core;

namespace CydeTec.Model.Performance
{
    /// <summary>
    /// Modelling to track statistics at all levels
    /// Contained in own 'namespace' as very specific type
    /// </summary>
    internal abstract class Statistics
    {
        /// <summary>
        /// This is the base for timed statistics. RunningTime is the only shared value.
        /// </summary>
        protected Statistics()
        {
        }

        /// <summary>
        /// Minimal piece of information for statistics
        /// </summary>
        internal TimeSpan RunningTime { get; set; }
    }

    /// <summary>
    /// Information tracked for batching
    /// </summary>
    internal class BatchStatistics : Statistics
    {
        /// <summary>
        /// A new batch starts empty with a count of zero. The count is raised by the owner, not by
        /// UpdateAction.
        /// </summary>
        internal BatchStatistics()
        {
            this.BatchActionStatistics = new Dictionary<string, TimeSpan>();
        }

        /// <summary>
        /// Number of Resources processed in this batch
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// Statistics collected at a batch level
        /// </summary>
        /// <remarks>
        /// Running time measures total amount of time spent on actions
        /// </remarks>
        public IDictionary<string, TimeSpan> BatchActionStatistics { get; private set; }

        /// <summary>
        /// Updates the current batch for the specified action and time
        /// </summary>
        /// <param name="action">Name of the Action to update</param>
        /// <param name="time">Time for piece of information</param>
        /// <remarks>
        /// Time is updated to ensure a complete running time is maintained if signifcant actions occur across asynchronous calls
        /// before/after they have executed for a specific Resource
        /// </remarks>
        public void UpdateAction(string action, TimeSpan time)
        {
            // Times for the same action name add up across resources. For example, 2 s plus 3 s
            // gives 5 s for that action in the batch.
            var currentRunningTime = TimeSpan.Zero;
            if (BatchActionStatistics.ContainsKey(action))
            {
                currentRunningTime = BatchActionStatistics[action];
            }

            BatchActionStatistics[action] = currentRunningTime.Add(time);
        }
    }

    /// <summary>
    /// Collected for Action defined within a Resource
    /// </summary>
    internal class ResourceActionStatistics : Statistics
    {
        /// <summary>
        /// The action name is also the dictionary key under which the owner stores this entry.
        /// </summary>
        public string Action { get; set; }
    }
}
