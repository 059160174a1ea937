/*
 * Shared progress and error counters for an expansion run, written by ArchiveWorker and PstBurster
 * and read by listeners. SendNotifications invokes the registered update handler and, when a
 * BackgroundWorker is attached, calls ReportProgress(0) so listeners read the properties again.
 * The five notifying setters call it, as do the folder and inspected-item increments. The
 * increment methods change counters under a lock. An error increment also stores a "file :
 * message" text and raises the error event once the lock is released. StartArchive begins counting
 * for one archive and raises the archive event.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CydeTec.Core;

namespace ArchiveBurster.Core.Model
{
    public class ProcessStatistics
    {
        /// <summary>
        /// Guards the increment methods and the error list; the property setters and StartArchive
        /// do not take it.
        /// </summary>
        private readonly object StatisticsLock = new object();
        private readonly List<string> _errorMessages = new List<string>();

        private int _totalFileCount;
        private int _totalFolderCount;
        private int _totalItemCount;
        private string _currentFileName;
        private string _currentFolderName;

        public string SourceFile { get; set; }

        public string OutputFolder { get; set; }

        public string OutputFormat { get; set; }

        public int ProcessedArchiveFileCount { get; private set; }

        public int ProcessedFolderCount { get; private set; }

        public int ProcessedFolderItemCount { get; private set; }

        public int TotalArchiveFileItemCount { get; private set; }

        public int TotalExtractedArchiveFileItemCount { get; private set; }

        public int ErrorCount { get; private set; }

        public IEnumerable<string> ErrorMessages { get { return _errorMessages; } }

        public int TotalFileCount { get { return _totalFileCount; } set { _totalFileCount = value; SendNotifications(); } }

        public int TotalFolderCount { get { return _totalFolderCount; } set { _totalFolderCount = value; SendNotifications(); } }

        public int TotalItemCount { get { return _totalItemCount; } set { _totalItemCount = value; SendNotifications(); } }

        public string CurrentFileName { get { return _currentFileName; } set { _currentFileName = value; SendNotifications();} }

        public string CurrentFolderName { get { return _currentFolderName; } set { _currentFolderName = value; SendNotifications(); } }

        /// <summary>
        /// ReportProgress throws unless the worker has WorkerReportsProgress set. The percentage is
        /// always 0, so listeners have to read the counters themselves.
        /// </summary>
        public BackgroundWorker BackGroundWorker { get; set; }
        private event StatisticsUpdateEventHandler UpdateHandler;

        public void RegisterUpdateEventHandler(StatisticsUpdateEventHandler eventHandler)
        {
            UpdateHandler += eventHandler;
        }

        private event StatisticsErrorEventHandler ErrorHandler;

        public void RegisterErrorEventHandler(StatisticsErrorEventHandler eventHandler)
        {
            ErrorHandler += eventHandler;
        }

        private event StatisticsArchiveEventHandler ArchiveStartHandler;

        public void RegisterArchiveEventHandler(StatisticsArchiveEventHandler eventHandler)
        {
            ArchiveStartHandler += eventHandler;
        }

        public void IncrementProcessedFolderCount(int increment = 1)
        {
            // Guard checks the increment against 0 before any counter changes.
            Guard.GreaterThan(() => increment, increment, 0);
            lock (StatisticsLock)
            {
                ProcessedFolderCount += increment;
                SendNotifications();
            }
        }

        public void IncrementProcessedItemCount(int increment = 1)
        {
            Guard.GreaterThan(() => increment, increment, 0);
            lock (StatisticsLock)
            {
                // Only the extracted total changes, and no notification is sent, so listeners see
                // the new value at the next notifying update.
                TotalExtractedArchiveFileItemCount+= increment;
            }
        }

        public void IncrementInspectedItemCount(int increment = 1)
        {
            Guard.GreaterThan(() => increment, increment, 0);
            lock (StatisticsLock)
            {
                // Each inspected item is counted twice: in the per-archive total, which
                // StartArchive zeroes, and in the per-folder count, which ClearProcessedItems
                // zeroes.
                TotalArchiveFileItemCount += increment;
                ProcessedFolderItemCount += increment;
                SendNotifications();
            }
        }

        public void IncrementErrorCount(string filename, string errorMsg, int increment = 1)
        {
            Guard.GreaterThan(() => increment, increment, 0);
            // For example, file "a.pst" and message "bad" give "a.pst : bad".
            var fullMsg = string.Format("{0} : {1}", filename, errorMsg);
            lock (StatisticsLock)
            {
                ErrorCount += increment;
                _errorMessages.Add(fullMsg);
            }
            // The error handler receives the combined text and runs outside the lock.
            if (ErrorHandler != null)
                ErrorHandler(fullMsg);
        }

        private void SendNotifications()
        {
            if (UpdateHandler != null)
                UpdateHandler();

            if (BackGroundWorker != null)
                BackGroundWorker.ReportProgress(0);
        }
        /// <summary>
        /// Only update handlers are removed; error and archive handlers stay registered.
        /// </summary>
        public void ClearUpdateEventHandlers()
        {
            UpdateHandler = null;
        }

        /// <summary>
        /// Zeroes the per-folder count without sending a notification.
        /// </summary>
        public void ClearProcessedItems()
        {
            ProcessedFolderItemCount = 0;
        }

        public void StartArchive(string archiveFile)
        {
            CurrentFileName = archiveFile;
            TotalArchiveFileItemCount = 0;
            // This counts archives started, not archives finished successfully.
            ProcessedArchiveFileCount++;
            if (ArchiveStartHandler != null)
                ArchiveStartHandler(archiveFile);
        }
    }

    public delegate void StatisticsUpdateEventHandler();

    public delegate void StatisticsErrorEventHandler(string errorMsg);

    public delegate void StatisticsArchiveEventHandler(string archive);
}
