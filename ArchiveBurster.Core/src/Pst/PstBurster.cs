/*
 * Expands one PST file into a directory tree on the connector's storage, writing one message file
 * for each exportable item. Burst opens the PstFile, creates a root directory named after the
 * archive, and walks the mailbox folders depth-first through RecursiveAdd. RecursiveAdd creates a
 * container for each folder, reads its items in pages and hands each item to SaveMessage.
 * SaveMessage filters items by type name, serialises each one as eml or msg into a reused
 * MemoryStream, writes it through the connector under a unique name and sets the file dates.
 * Progress and errors go into the shared ProcessStatistics, and the cancel delegate is checked
 * before each folder, page and item.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CydeTec.ConnectorsFramework;
using CydeTec.Core;
using ArchiveBurster.Core.Model;
using ArchiveBurster.Core.Sdk;
using Independentsoft.Msg;
using Independentsoft.Pst;
using NLog;
using Folder = Independentsoft.Pst.Folder;

namespace ArchiveBurster.Core.Pst
{
    

    public class PstBurster : IArchiveBurster, IDisposable
    {
        /// <summary>
        /// Open only while Burst runs; the finally block disposes it and sets it back to null.
        /// </summary>
        private PstFile _file;
        private readonly ProcessStatistics _processStatistics;
        private readonly ArchiveWorker.ExpansionCancelledDelegate _expansionCancelled;
        private readonly IConnector _connector;
        private readonly IFolderNameGenerator _folderNameGenerator;
        private readonly IFileNameGenerator _fileNameGenerator;
        /// <summary>
        /// One buffer is reused for every message, so one instance must not run two Burst calls at
        /// the same time.
        /// </summary>
        private readonly MemoryStream _stream;
        /// <summary>
        /// The root of the folder tree; RecursiveAdd attaches a node for each folder that is
        /// created.
        /// </summary>
        private readonly HierarchicalFolder _hierarchicalFolder;
        private HashSet<string> _acceptableTypes;
        private string _outputFormat;
        private string _sourceFileName;
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        private bool _disposedValue;


        public PstBurster(IConnector connector, string acceptableExportTypes, ProcessStatistics processStatistics, ArchiveWorker.ExpansionCancelledDelegate expansionCancelled = null)
        {
            _connector = connector;
            _processStatistics = processStatistics;
            _expansionCancelled = expansionCancelled;

            _folderNameGenerator = new FolderNameGenerator();
            // Subjects longer than 150 characters are cut to 150 before they go into file names.
            _fileNameGenerator = new FileNameGenerator(150);
           
            _hierarchicalFolder = new HierarchicalFolder();

            _stream = new MemoryStream();

            RecordExportTypes(acceptableExportTypes);
        }

        private void RecordExportTypes(string acceptableExportTypes)
        {
            _acceptableTypes = new HashSet<string>();
            // A null or empty list leaves the set empty, and then every item is counted as
            // inspected but none is exported.
            if (string.IsNullOrEmpty(acceptableExportTypes))
                return;
            // Entries are not trimmed, so "Message, Note" stores " Note", which never equals a
            // type name.
            foreach (var type in acceptableExportTypes.Split(','))
            {
                _acceptableTypes.Add(type);
            }
        }

        private bool ExpansionCancelled()
        {
            return _expansionCancelled != null && _expansionCancelled();
        }

        /// <summary>
        /// Expand a PST to a specific location.
        /// </summary>
        /// <param name="sourceFilePath"></param>
        /// <param name="destinationLocation"></param>
        /// <param name="outputFormat"></param>
        public void Burst(string sourceFilePath, string destinationLocation, string outputFormat)
        {
            Log.Info("Expanding '{0}' to '{1}", sourceFilePath, destinationLocation);
            try
            {
                // The root directory is created before the PST is opened, so it remains even when
                // opening the file fails.
                var rootDirectory = CreateRootDirectory(destinationLocation, sourceFilePath);

                _sourceFileName = sourceFilePath;
                _file = new PstFile(sourceFilePath);
                _outputFormat = outputFormat;

                // The root node stands for the mailbox root and the new root directory, and the
                // top-level folders are attached beneath it.
                _hierarchicalFolder.Id = _file.MailboxRoot.Id;
                _hierarchicalFolder.Path = rootDirectory;
                _hierarchicalFolder.Folder = _file.MailboxRoot;

                foreach (var mailFolder in _file.MailboxRoot.GetFolders(false))
                {
                    if (ExpansionCancelled())
                        break;
                    RecursiveAdd( mailFolder, _hierarchicalFolder);
                }

                // Cancellation is checked again here only to choose the wording of the log
                // message.
                Log.Info("{0} '{1}'", ExpansionCancelled() ? "Cancelled expansion of" : "Finished expanding", sourceFilePath);
                
            }
            catch (Exception e)
            {
                Log.Error(string.Format("Error expanding '{0}' - {1}", sourceFilePath, e.Message), e);
                // Rethrown after logging, so ArchiveWorker.Process counts the failure against the
                // archive.
                throw;
            }
            finally
            {
                if (_file != null)
                {
                    _file.Dispose();
                    _file = null;
                }
            }
        }

        /// <summary>
        /// If the folder's container cannot be created, its items and all of its subfolders are
        /// skipped.
        /// </summary>
        private void RecursiveAdd(Folder mailFolder, HierarchicalFolder parentFolder)
        {
            HierarchicalFolder hierarchicalFolder = null;
            if (!CreateFolder(parentFolder, mailFolder, out hierarchicalFolder))
                return;
            ResetStatisticsForFolder(mailFolder);

            // Iterate through messages
            var itemCounter = 0;
            while (true)
            {
                if (ExpansionCancelled())
                    break;
                var from = itemCounter;
                // Items are requested in windows of 1000 until a window comes back empty or the
                // run is cancelled.
                var to = itemCounter + 1000;

                IList<Item> items = mailFolder.GetItems(from, to, true);

                if (!items.Any())
                    break;
                foreach (var item in items)
                {
                    // This break only leaves the current page; the check at the top of the while
                    // loop then stops the paging.
                    if (ExpansionCancelled())
                        break;
                    SaveMessage(item, hierarchicalFolder);
                }
                itemCounter = to + 1;
            }

            // Recurse past child folders
            if (mailFolder.HasSubFolders)
            {
                foreach (var childFolder in mailFolder.GetFolders())
                {
                    if (ExpansionCancelled())
                        break;
                    RecursiveAdd(childFolder, hierarchicalFolder);
                }
            }
            // Zeroes the per-folder count once the folder and all of its subfolders are finished.
            _processStatistics.ClearProcessedItems();
        }

        /// <summary>
        /// The path is made unique under the parent's path, and the node is added to the parent
        /// before the container is created, so a failed CreateContainer still leaves the node in
        /// the tree. Errors are recorded against the archive, and the method returns false.
        /// </summary>
        private bool CreateFolder(HierarchicalFolder parentFolder, Folder mailFolder, out HierarchicalFolder childFolder)
        {
            childFolder = null;
            try
            {
                childFolder = new HierarchicalFolder
                {
                    Id = mailFolder.Id,
                    Path = _folderNameGenerator.Generate(parentFolder.Path, mailFolder.DisplayName),
                    Folder = mailFolder
                };
                parentFolder.AddFolder(childFolder);
                _connector.CreateContainer(childFolder.Path);
                return true;
            }
            catch (Exception e)
            {
                var errorMsg = string.Format("Error processing folder '{0}' : {1}", mailFolder.DisplayName, e.Message);
                Log.Error(errorMsg, e);
                _processStatistics.IncrementErrorCount(_sourceFileName, errorMsg);
            }
            return false;
        }

        // Save an item through the connector.
        private void SaveMessage(Item item, HierarchicalFolder newFolder)
        {
            // The item is counted as inspected before the type filter, so skipped items add to the
            // total but not to the extracted count.
            _processStatistics.IncrementInspectedItemCount();
            if (!ValidForExport(item))
            {
                Log.Debug("Item type " + item.GetType().Name + " not configured for extraction (" + item.NormalizedSubject + ")");
                return;
            }

            var generatedFileName = string.Empty;
            try
            {
                
               
                var message = item.GetMessageFile();
                // The name is built from the folder path, the item id, the delivery date, the
                // subject and the output format as extension, and it is made unique against
                // existing files.
                generatedFileName = _fileNameGenerator.Generate(newFolder.Path, item.Id, GetCreationDate(item), message.Subject, _outputFormat);

                // Truncating and rewinding the stream keeps the previous message's bytes from
                // trailing after a shorter one.
                _stream.SetLength(0);
                _stream.Position = 0;
                // The comparison is exact and case-sensitive, so any other value, "EML" included,
                // is saved in msg format.
                if (_outputFormat == "eml")
                    message.ConvertToMimeMessage().Save(_stream);
                else
                    message.Save(_stream);
                // Rewound so that the connector reads the message from its first byte.
                _stream.Position = 0;
                _connector.CreateFile(generatedFileName, _stream);

                // The dates are set only after the file exists, and a failure here still skips the
                // extracted-count increment.
                SetFileDates(item, generatedFileName);
                _processStatistics.IncrementProcessedItemCount();
            }
            catch (Exception e)
            {
                // If the failure happens before the name is generated, the message names an empty
                // file.
                var errorMsg = string.Format("Error processing message '{0}' - {1}", generatedFileName, e.Message);
                Log.Error(errorMsg, e);
                _processStatistics.IncrementErrorCount(_sourceFileName, errorMsg);
            }
        }

        private void SetFileDates(Item item, string generatedFileName)
        {
            var creationDate = GetCreationDate(item);
            var lastModifiedDate = GetModifiedDate(item);
            _connector.SetFileDates(generatedFileName, SupportedDates.Created | SupportedDates.Modified, creationDate, lastModifiedDate, DateTime.Now);
        }

        private void ResetStatisticsForFolder(Folder folder)
        {
            _processStatistics.ClearProcessedItems();
            _processStatistics.CurrentFolderName = folder.DisplayName;
            // The folder's ItemCount becomes TotalItemCount, the folder total that progress is
            // measured against.
            _processStatistics.TotalItemCount = folder.ItemCount;
        }


        private bool ValidForExport(dynamic item)
        {
            // Compares the runtime type name exactly and case-sensitively against the configured
            // list.
            return _acceptableTypes.Contains(item.GetType().Name);
        }

        /// <summary>
        /// Falls back to the current time if reading the delivery time throws; the same value sets
        /// the date in the file name.
        /// </summary>
        private DateTime GetCreationDate(Item item)
        {
            Guard.NotNull(() => item, item);
            try
            {
                return item.MessageDeliveryTime;
            }
            catch
            {
                Log.Warn("Error accessing creation date for message {0}", item.Subject);
                return DateTime.Now;
            }
        }

        private DateTime GetModifiedDate(Item item)
        {
            Guard.NotNull(() => item, item);
            try
            {
                return item.LastModificationTime;
            }
            catch
            {
                Log.Warn("Error accessing last modification date for message {0}", item.Subject);
                return DateTime.Now;
            }
        }

        /// <summary>
        /// The root is named after the archive file name; if "mail.pst" already exists under the
        /// destination, "mail.pst (1)" is used.
        /// </summary>
        private string CreateRootDirectory(string destinationLocation, string sourceFile)
        {
            var nodeName = _connector.PathUtils.GetFileName(sourceFile);
            var rootFolderName = _folderNameGenerator.Generate(destinationLocation, nodeName);
            _connector.CreateContainer(rootFolderName);
            return rootFolderName;
        }

        #region IDisposable Support

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated calls to Dispose do nothing after the first.
            if (!_disposedValue)
            {
                if (disposing)
                {
                    if (_file != null)
                    {
                        _file.Dispose();
                        ((IDisposable) _connector).Dispose();
                    }
                }

                _file = null;
                

                _disposedValue = true;
            }
        }


        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
