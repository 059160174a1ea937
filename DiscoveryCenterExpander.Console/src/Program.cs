/*
 * Command-line entry point that checks a source file, a destination folder and an output format,
 * then passes them to an ArchiveWorker that works through a file-system connector. The shared
 * ProcessStatistics raises update, error and archive events, and static handlers print each one to
 * the console. Handlers are registered before the work starts, so events raised during Do reach
 * the console. The last line reports either the error count or success.
 */
namespace DiscoveryCenterExpander.Console
{
    using System;
    using System.IO;
    using System.Linq;
    using CydeTec.ConnectorsFramework;
    using CydeTec.ConnectorsFramework.FileSystem;
    using ArchiveBurster.Core.Model;

    public class Program
    {
        private static IConnector _connector;

        private static ProcessStatistics _stats;
        /// <summary>
        /// Holds the last printed "file - folder" pair, so the update handler prints a pair only
        /// once.
        /// </summary>
        private static string _lastUpdateKey;

        /// <summary>
        ///     The main entry point for the application.
        /// </summary>
        /// <param name="args">The arguments.</param>
        public static void Main(string[] args)
        {
            _connector = new FileSystemConnector(true);

            // Exactly three arguments are required; any other count prints usage and exits.
            if (args.Length != 3)
            {
                InvalidArgs();
                return;
            }

            var sourceFile = args[0];
            var destinationPath = args[1];
            var outputFormat = args[2];

            _stats = new ProcessStatistics();
            _stats.RegisterUpdateEventHandler(UpdateHandler);
            _stats.RegisterErrorEventHandler(ErrorHandler);
            _stats.RegisterArchiveEventHandler(ArchiveHandler);

            // The worker is built before validation because the format check reads its
            // OutputOptions; AcceptableTypes defaults to "Message,Item" in settings.
            var worker = new ArchiveWorker(_connector, DiscoveryCenterExpander.Console.Properties.Settings.Default.AcceptableTypes, _stats, null);

            if (!File.Exists(sourceFile))
            {
                System.Console.WriteLine("Source file does not exist - {0}", sourceFile);
                return;
            }

            if (!Directory.Exists(destinationPath))
            {
                System.Console.WriteLine("Invalid destination folder - {0}", destinationPath);
                return;
            }

            // The format must be one of the worker's OutputOptions.
            if (!worker.OutputOptions.Contains(outputFormat))
            {
                System.Console.WriteLine("Invalid output format - {0}", outputFormat);
                return;
            }

            worker.Do(sourceFile, destinationPath, outputFormat);

            System.Console.WriteLine(_stats.ErrorCount > 0 ? string.Format("Errors encountered, please check log file.\n Total errors: {0}", _stats.ErrorCount) : "All files extracted successfully", "Discovery Center Expander");
        }

        private static void InvalidArgs()
        {
            // The namespace serves as the executable name, giving
            // "DiscoveryCenterExpander.Console.exe" in the usage text.
            var appName = typeof(Program).Namespace;
            System.Console.WriteLine("Usage:\n{0}.exe <PST or CSV file> <output location> <eml|msg>", appName);
        }

        private static void UpdateHandler()
        {
            var check = string.Format("{0} - {1}", _stats.CurrentFileName, _stats.CurrentFolderName);

            // For example, repeated updates keyed "a.pst - Inbox" print once, until the file or
            // folder changes.
            if (check != _lastUpdateKey)
            {
                _lastUpdateKey = check;

                System.Console.WriteLine("File: {0} Folder: {1}", _stats.CurrentFileName, _stats.CurrentFolderName);
            }
        }

        private static void ErrorHandler(string errorMsg)
        {
            System.Console.WriteLine(errorMsg);
        }

        private static void ArchiveHandler(string archiveFile)
        {
            System.Console.WriteLine("Starting to expand {0}", archiveFile);
        }
    }
}
