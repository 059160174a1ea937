using System;
using ArchiveBurster.Core.Model;
using ArchiveBurster.Core.Pst;
using CydeTec.ConnectorsFramework.FileSystem;

namespace CydeTec.Examples
{
    /// <summary>
    /// ArchiveBurster (011): expands one PST file into a folder of EML or MSG files with PstBurster.
    /// <c>ArchiveBurster file.pst folder [eml|msg] [types]</c>; types are the item kinds exported
    /// (default <c>Message,Item</c>).
    /// </summary>
    public static class ArchiveBursterExample
    {
        public static void Run(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("ArchiveBurster <file.pst> <folder> [eml|msg] [types]");
                return;
            }
            var statistics = new ProcessStatistics();
            statistics.RegisterErrorEventHandler(message => Console.WriteLine("Error: {0}", message));
            using (var connector = new FileSystemConnector(true))
            using (var burster = new PstBurster(connector, args.Length > 3 ? args[3] : "Message,Item", statistics))
            {
                statistics.StartArchive(connector.PathUtils.GetFileName(args[0]));
                burster.Burst(args[0], args[1], args.Length > 2 ? args[2] : "eml");
            }
            Console.WriteLine("{0}: {1} of {2} items written to {3}, {4} errors", statistics.CurrentFileName,
                statistics.TotalExtractedArchiveFileItemCount, statistics.TotalArchiveFileItemCount, args[1], statistics.ErrorCount);
        }
    }
}
