/*
 * Holds the state and scheduler plumbing shared by all action data: identity, configuration,
 * owning user, task, annotation and file totals. Subclasses supply the management report event,
 * dependencies and source locations. Each action holds a single task, so the scheduler-facing
 * overrides answer from the Task field rather than looking anything up. Option summaries are
 * delegated to the configuration, so the configuration type decides their wording.
 */
using CydeTec.Core;
using CydeTec.Core.StringUtils;
using CydeTec.Model.Actions.Configurations;
using CydeTec.Model.Data;
using CydeTec.Model.Scheduling;
using CydeTec.Model.Topology;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CydeTec.Model.Actions.ActionData
{
    /// <summary>
    /// Base class for ActionData implementations
    /// </summary>
    public abstract class ActionDataBase : BaseSchedulerWorkItem, IActionData
    {
        protected const string Space = " ";

        protected ActionDataBase()
        { }

        /// <summary>
        /// The factories call this; new, unsaved actions arrive with id 0 and a null task.
        /// </summary>
        protected ActionDataBase(int id, ActionConfiguration configuration, string username, TaskData task, bool hasData, string annotation)
        {
            Id = id;
            Configuration = configuration;
            Username = username;
            Task = task;
            HasData = hasData;
            Annotation = annotation;
        }

        public int Id { get; set; }
        public ActionConfiguration Configuration { get; set; }
        public virtual string Username { get; set; }
        public string SecurityNames { get; set; }
        public TaskData Task { get; set; }
        public string Annotation { get; set; }
        public int TotalFileCount { get; set; }
        public long TotalFileSize { get; set; }
        public bool HasData { get; set; }

        public IActionCreationContext CreationContext { get; set; }

        /// <summary>
        /// The taskData argument is not consulted; the status comes from this action's own Task.
        /// </summary>
        public override string GetStatus(TaskData taskData)
        {
            return GetStatus(Task.Status);
        }

        public override TaskData GetActiveTask()
        {
            return Task;
        }

        /// <summary>
        /// Any taskId yields the same Task, since an action has only one.
        /// </summary>
        public override TaskData GetTask(long taskId)
        {
            return Task;
        }

        public virtual string GetOptionsSummary()
        {
            return Configuration.GetOptionsSummary();
        }

        public abstract ManagementReportEvent ManagementReportEvent { get; }
        public abstract Dependencies GetDependencies();
        public abstract IEnumerable<Location> GetSourceLocations();
    }
}
