/*
 * Expands mail archives into eml or msg files: the source path is either one PST archive or a CSV
 * whose rows name archives in their first column. Do picks the path by extension. Process checks
 * that the source file and destination folder exist, then runs a new PstBurster on that archive.
 * Every failure is written to the shared ProcessStatistics and the log instead of being thrown, so
 * a CSV run moves on past a bad row. The optional cancel delegate is checked before each CSV row
 * and is also passed to each burster.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CydeTec.ConnectorsFramework;
using CydeTec.Model.IO;
using CydeTec.IO.Import;
using ArchiveBurster.Core.Pst;
using NLog;
using NLog.Layouts;
using NLog.Targets;
using StringComparer = System.StringComparer;

namespace ArchiveBurster.Core.Model
{
    internal interface IArchiveWorker
    {
        HashSet<string> OutputOptions { get; }
        void Do(string sourceFile, string destination, string outputFormat);
    }

    public class ArchiveWorker : IArchiveWorker
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        private readonly IConnector _connector;
        private readonly IImportReaderFactory _importReaderFactory;
        private readonly ProcessStatistics _processStatistics;
        /// <summary>
        /// May be null, which means expansion is never cancelled.
        /// </summary>
        private readonly ExpansionCancelledDelegate _expansionCancelled;
        /// <summary>
        /// Comma-separated item type names, passed unchanged to each PstBurster, which splits them.
        /// </summary>
        private readonly string _acceptableTypes;
        public delegate bool ExpansionCancelledDelegate();

        public ArchiveWorker(IConnector connector, string acceptableTypes, ProcessStatistics processStatistics, ExpansionCancelledDelegate expansionCancelled = null)
        {
            _connector = connector;
           
            _processStatistics = processStatistics;
            _expansionCancelled = expansionCancelled;
            _acceptableTypes = acceptableTypes;
            _importReaderFactory = new ImportReaderFactory();
        }
        
        public HashSet<string> OutputOptions
        {
            get
            {
                // A new set is built on each get, and it ignores case under the current culture,
                // so "EML" is a member.
                return new HashSet<string>(new[] { "eml", "msg" }, StringComparer.CurrentCultureIgnoreCase);
            }
        }

        /// <summary>
        /// The extension check ignores case, so ".PST" or ".CSV" is taken as well.
        /// When a destination is given, the log target is moved into it before anything else is done.
        /// </summary>
        public void Do(string sourceFile, string destination = null, string outputFormat = "eml")
        {
            // The log file is moved before any work, so the errors from this run are written
            // inside the destination.
            if (destination != null)
                ReconfigureLogLocation(destination);
            var extension = _connector.PathUtils.GetExtension(sourceFile);
            switch (extension.ToLowerInvariant())
            {
                 case ".csv":
                    var importReader = CreateCsvReader(sourceFile);
                    if (importReader == null)
                        return;
                    // All rows are read up front so that TotalFileCount holds the row count before
                    // the first archive starts.
                    var source = importReader.GetRows().ToList();
                    _processStatistics.TotalFileCount = source.Count;
                    foreach (var row in source)
                    {
                        if (ExpansionCancelled())
                            return;
                        // Only the first column is used as the archive path, and every row goes to
                        // the PST burster whatever its own extension is.
                        Process(row[0], destination, outputFormat);
                    }
                    break;
                case ".pst":
                    _processStatistics.TotalFileCount = 0;
                    Process(sourceFile, destination, outputFormat);
                    return;
                default :
                    // For any other extension nothing is expanded and one error is recorded
                    // against the source file.
                    var errorMessage = string.Format("{0} extension not supported", extension);
                    Log.Error(errorMessage);
                    _processStatistics.IncrementErrorCount(sourceFile, errorMessage);
                    break;
                
            }
        }

        /// <summary>
        /// Requires an NLog target named "logfile" that is a FileTarget. ReconfigExistingLoggers
        /// pushes the new file name to loggers that already exist, such as the static Log fields.
        /// </summary>
        private void ReconfigureLogLocation(string destinationLocation)
        {
            var target = ((FileTarget)LogManager.Configuration.FindTargetByName("logfile"));
            target.FileName = (Layout)Path.Combine(destinationLocation, "DiscoveryCenterExpander.log");
            LogManager.ReconfigExistingLoggers();
        }

        private bool ExpansionCancelled()
        {
            return _expansionCancelled != null && _expansionCancelled();
        }
        /// <summary>
        /// On failure this records the error and returns null, and Do then stops without processing
        /// anything.
        /// </summary>
        private IImportReader CreateCsvReader(string sourceFile)
        {
            try
            {
                return _importReaderFactory.GetReaderForImportFile(sourceFile);
            }
            catch (Exception e)
            {
                var errorMessage = string.Format("Error opening CSV file : {0}",e.Message);
                Log.Error(errorMessage);
                _processStatistics.IncrementErrorCount(sourceFile, errorMessage);
                return null;
            }
        }

        /// <summary>
        /// The extension parameter carries the output format ("eml" or "msg"), which becomes the
        /// extension of each message file.
        /// </summary>
        private void Process(string sourceFile, string destinationFolder, string extension)
        {
            try
            {
                if ((!File.Exists(sourceFile)))
                {
                    var errorMessage = string.Format("Source file does not exist {0}",sourceFile);
                    Log.Error(errorMessage);
                    _processStatistics.IncrementErrorCount(sourceFile, errorMessage);
                    return;
                }
                // Directory.Exists returns false for null, so a call to Do without a destination
                // ends here with an error.
                if ((!Directory.Exists(destinationFolder)))
                {
                    var errorMessage = string.Format("Destination folder does not exist {0}", destinationFolder);
                    Log.Error(errorMessage);
                    _processStatistics.IncrementErrorCount(destinationFolder, errorMessage);
                    return;
                }

               
                using (var archiveBurster = new PstBurster(_connector, _acceptableTypes, _processStatistics, _expansionCancelled))
                {
                    // StartArchive sets CurrentFileName and zeroes the per-archive inspected
                    // count, which the log line below reports next to the extracted total.
                    _processStatistics.StartArchive(_connector.PathUtils.GetFileName(sourceFile));
                    archiveBurster.Burst(sourceFile, destinationFolder, extension);
                    Log.Info("Extracted {0}/{1} items from {2}",
                        _processStatistics.TotalExtractedArchiveFileItemCount,
                        _processStatistics.TotalArchiveFileItemCount,
                        _processStatistics.CurrentFileName);
                }
            }
            catch (Exception e)
            {
                // Catches everything, including the exception that Burst logs and rethrows, so one
                // failing archive does not end a CSV run.
                _processStatistics.IncrementErrorCount(sourceFile, e.Message);
                Log.Error(e);
            }
        }
    }

}
