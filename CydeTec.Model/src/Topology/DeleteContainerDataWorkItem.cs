using System.Linq;
using CydeTec.Core;
using CydeTec.Model.Scheduling;
using Newtonsoft.Json;

namespace CydeTec.Model.Topology
{
    /// <summary>
    /// This task runs in the background and is meant to support deleting non-essential information about a container in order
    /// to free database space without having to fully delete a container.
    /// </summary>
    public class DeleteContainerDataWorkItem : DefaultSchedulerWorkItem
    {
        /// <summary>
        /// The task's ExecuteParams is expected to hold a JSON-serialized
        /// ContainerDeletionDefinition.
        /// </summary>
        public DeleteContainerDataWorkItem(TaskData task) : base(task) { }

        public override string GetSummary(TaskType taskType = TaskType.Uninitialized)
        {
            // A description stored on the task takes priority over the default text.
            if (!string.IsNullOrEmpty(Task.Description))
                return Task.Description;

            return "Removing File Information";
        }

        public override string GetFullDescription(TaskType taskType = TaskType.Uninitialized)
        {
            // With no parameters, or with parameters that list no indexes, this falls back to the
            // summary.
            if (string.IsNullOrWhiteSpace(Task.ExecuteParams))
                return GetSummary();

            // This throws if ExecuteParams is not valid JSON for the definition.
            var definition = JsonConvert.DeserializeObject<ContainerDeletionDefinition>(Task.ExecuteParams);
            if (definition == null || definition.OriginalIndexes == null || !definition.OriginalIndexes.Any())
            {
                return GetSummary();
            }

            var paths = definition.OriginalIndexes.ToList();
            // The paths are sorted so the text is the same whatever order they were stored in. For
            // example, "b","a" gives "a, b".
            paths.Sort();

            var description = string.Join(", ", paths);

            return string.Format("Removing folder and file information for the following deleted indexes: {0}",
                                description);
        }
    }
}
