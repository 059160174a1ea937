/*
 * Defines event objects raised by the model, plus the dispatcher that connects subscribers to the
 * shared event aggregator. The AggregatedEvent types only carry data captured at construction. The
 * NotificationEvent types turn a task's data and history into a notification's text, message type,
 * recipients, notification type, work item id and task id. Both of those read the task's last
 * history entry, so that entry must exist when they are built or queried.
 * ModelEventDispatcher.Initialize resolves every registered IModelEventSubscriber and has each one
 * subscribe to EventAggregator.Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CydeTec.Core.Events;
using CydeTec.Model.Actions.ActionData;

namespace CydeTec.Model.Events
{
    public class ActionCreatedEvent : AggregatedEvent
    {
        /// <summary>
        /// The action and creation context are stored exactly as passed in, with no null checks.
        /// </summary>
        private readonly IActionData _actionData;
        private readonly IActionCreationContext _creationContext;

        public ActionCreatedEvent(object sender, IActionData action, IActionCreationContext creationContext) : base(sender)
        {
            _actionData = action;
            _creationContext = creationContext;
        }

        public IActionData Action
        {
            get { return _actionData; }
        }

        public IActionCreationContext CreationContext
        {
            get { return _creationContext; }
        }
    }

    public class AreaOfInterestSavedEvent : AggregatedEvent
    {
        public AreaOfInterestSavedEvent(object sender, Reporting.AreaOfInterest aoi, int previousId) : base(sender)
        {
            // The area of interest must not be null, because Id reads through to it.
            Core.Guard.NotNull(() => aoi, aoi);
            AreaOfInterest = aoi;
            PreviousId = previousId;
        }

        public Reporting.AreaOfInterest AreaOfInterest { get; private set; }

        /// <summary>
        /// Reads the area of interest's current Id, while PreviousId keeps the value given at
        /// construction.
        /// </summary>
        public int Id
        {
            get { return AreaOfInterest.Id; }
        }

        public int PreviousId { get; private set; }
    }

    public class FieldDefinitionDeletedEvent : AggregatedEvent
    {
        public FieldDefinitionDeletedEvent(object sender, System.Collections.Generic.IEnumerable<int> deletedFields) : base(sender)
        {
            Core.Guard.ArgumentNullOrEmpty(deletedFields, "deletedFields");
            // ToList copies the ids into a new list, so later changes to the passed sequence do
            // not show in DeletedFieldIds.
            DeletedFieldIds = deletedFields.ToList();
        }

        public System.Collections.Generic.ICollection<int> DeletedFieldIds { get; private set; }
    }

    public class MetadataValuesImportCompletedEvent : NotificationEvent
    {
        private readonly Scheduling.TaskData _taskData;
        private readonly int _warningCount;
        private readonly string _fileName;

        private const string MessageTemplate = "Metadata value import from {0} completed successfully.";
        private const string WarningTemplate = "Metadata value import from {0} completed with {1} warnings.";

        public MetadataValuesImportCompletedEvent(object sender, Scheduling.TaskData taskData, int warningCount = 0) : base(sender)
        {
            _taskData = taskData;
            _warningCount = warningCount;

            // The file name comes from the task's ExecuteParams through MetadataValuesSource.
            // Path.GetFileName drops the folder, so C:\imports\values.csv becomes values.csv.
            var source = new MetaData.MetadataValuesSource(_taskData.ExecuteParams);
            _fileName = System.IO.Path.GetFileName(source.FilePath);
        }

        public override string GetMessage()
        {
            // Any non-zero warning count picks the warning text. For example, 3 gives "Metadata
            // value import from values.csv completed with 3 warnings.", and 0 gives the success
            // text.
            return _warningCount != 0 ? string.Format(WarningTemplate, _fileName, _warningCount) : string.Format(MessageTemplate, _fileName);
        }

        public override string GetEmailSubject()
        {
            return string.Format("File {0}", _fileName);
        }

        public override Notifications.NotificationMessageType GetMessageType()
        {
            // Uses the same non-zero test as GetMessage, so the message text and the message type
            // always agree.
            return _warningCount != 0 ? Notifications.NotificationMessageType.Warning : Notifications.NotificationMessageType.Success;
        }

        public override System.Collections.Generic.IEnumerable<string> GetUsers()
        {
            // Only the user who created the task is notified.
            return new[] { _taskData.CreatedBy };
        }

        public override Notifications.NotificationType GetNotificationType()
        {
            return Notifications.NotificationType.MetadataImportCompleted;
        }

        public override int GetWorkItemId()
        {
            // Reads the last history entry at call time. Last throws if History is empty.
            return _taskData.History.Last().Id;
        }

        public override long? GetTaskId()
        {
            // Uses the task's own ID, while IndexProcessedEvent goes through the history entry's
            // Task.
            return _taskData.ID;
        }
    }

    public class IndexProcessedEvent : NotificationEvent
    {
        private readonly Indexing.Index _processedIndex;
        private readonly Scheduling.TaskHistory _taskHistory;
        private readonly Scheduling.TaskData _lastTask;
        private readonly int _warnings;

        private const string MessageTemplate = "{0} of index '{1}' completed {2}.";

        public IndexProcessedEvent(object sender, Indexing.Index processedIndex) : base(sender)
        {
            Core.Guard.ArgumentNull(processedIndex, "processedIndex");
            _processedIndex = processedIndex;
            // The last executed task and its last history entry are captured here, so later runs
            // of the index do not change this event.
            _lastTask = _processedIndex.GetLastExecutedTask();
            _taskHistory = _lastTask.History.Last();

            // Warnings are the summed NumberOfErrors of all process history entries. For example,
            // entries with 0 and 2 errors give 2, which selects "with warnings" and a Warning
            // message type.
            _warnings = _taskHistory.ProcessHistory.Sum(ph => ph.NumberOfErrors);
        }

        public int IndexId
        {
            get { return _processedIndex.Id; }
        }

        public string IndexName
        {
            get { return _processedIndex.Name; }
        }

        public bool AutoExport
        {
            get
            {
                var setting = _processedIndex.Template["AUTO_EXPORT"];
                // True only when the template has an AUTO_EXPORT setting, the index is not local
                // and the setting's value converts to true.
                return setting != null && (!(_processedIndex.IsLocal()) && Convert.ToBoolean(setting.Value));
            }
        }

        public override string GetMessage()
        {
            // A Classify task reads as reclassification and any other type as processing. For
            // example, index A gives "Reclassification of index 'A' completed successfully."
            var type = _lastTask.Type == Scheduling.TaskType.Classify ? "Reclassification" : "Processing";
            var result = _warnings > 0 ? "with warnings" : "successfully";
            return string.Format(MessageTemplate, type, _processedIndex.Name, result);
        }

        public override string GetEmailSubject()
        {
            return string.Format("Index {0}", _processedIndex.Name);
        }

        public override Notifications.NotificationMessageType GetMessageType()
        {
            return _warnings > 0 ? Notifications.NotificationMessageType.Warning : Notifications.NotificationMessageType.Success;
        }

        /// <summary>
        /// Notifies only the user recorded on the captured history entry.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<string> GetUsers()
        {
            return new List<string> { _taskHistory.User };
        }

        public override Notifications.NotificationType GetNotificationType()
        {
            // The same Classify test chooses between the reclassification and processing
            // completion types.
            return _lastTask.Type == Scheduling.TaskType.Classify ? Notifications.NotificationType.IndexReclassificationCompleted : Notifications.NotificationType.IndexProcessingCompleted;
        }

        public override int GetWorkItemId()
        {
            return _taskHistory.Id;
        }

        public override long? GetTaskId()
        {
            return _taskHistory.Task.ID;
        }
    }

    public class LocationDataDeletedEvent : AggregatedEvent
    {
        /// <summary>
        /// Carries nothing but the sender.
        /// </summary>
        public LocationDataDeletedEvent(object sender) : base(sender)
        {
        }
    }

    public class ModelEventDispatcher
    {
        private static ModelEventDispatcher _instance;

        private static readonly NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

        private ModelEventDispatcher()
        {
        }

        public static ModelEventDispatcher Instance
        {
            get
            {
                // Created on the first read of Instance and reused afterwards.
                return _instance ?? (_instance = new ModelEventDispatcher());
            }
        }

        public void Initialize()
        {
            // Subscribers are attached only when this runs, and each one receives the shared
            // EventAggregator.Instance.
            foreach (var subscriber in Core.ServiceLocator.Current.GetService<IEnumerable<IModelEventSubscriber>>())
            {
                subscriber.Subscribe(Core.Events.EventAggregator.Instance);
            }
        }
    }
}
