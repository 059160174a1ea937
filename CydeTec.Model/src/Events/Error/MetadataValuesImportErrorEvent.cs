/*
 * Error notification for a failed metadata value import. It names the imported file in both the
 * message and the email subject and is addressed only to the task's creator.
 */
using System.Collections.Generic;
using System.Linq;
using CydeTec.Model.Notifications;
using CydeTec.Model.Scheduling;

namespace CydeTec.Model.Events.Error
{
    public class MetadataValuesImportErrorEvent : NotificationEvent
    {
        private readonly TaskData _taskData;
        private readonly int _errorCount;
        private readonly string _fileName;

        private const string MessageTemplate = "Metadata value import from {0} failed.";

        public MetadataValuesImportErrorEvent(object sender, TaskData taskData, int errorCount) : base(sender)
        {
            _taskData = taskData;
            _errorCount = errorCount;

            // The file name is read once here from ExecuteParams through MetadataValuesSource,
            // keeping only the name part of FilePath.
            var source = new MetaData.MetadataValuesSource(_taskData.ExecuteParams);
            _fileName = System.IO.Path.GetFileName(source.FilePath);
        }

        public override string GetMessage()
        {
            return string.Format(MessageTemplate, _fileName);
        }

        public override string GetEmailSubject()
        {
            return string.Format("File {0}", _fileName);
        }

        public override NotificationMessageType GetMessageType()
        {
            return NotificationMessageType.Error;
        }

        public override IEnumerable<string> GetUsers()
        {
            return new[] { _taskData.CreatedBy };
        }

        public override NotificationType GetNotificationType()
        {
            return NotificationType.MetadataImportFailed;
        }

        public override int GetWorkItemId()
        {
            // Unlike the task id, this looks up the last history entry on every call, so it picks
            // up entries added after construction. Last throws if History is empty.
            return _taskData.History.Last().Id;
        }

        public override long? GetTaskId()
        {
            return _taskData.ID;
        }
    }
}
