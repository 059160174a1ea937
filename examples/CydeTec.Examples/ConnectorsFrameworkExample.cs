/*
 * Prints what the static UNC and URI helpers return for fixed sample strings, then uses one file
 * system connector to create an Inbox folder and a note.txt file under a root folder. It sets the
 * file's dates and reads the file back. Every path handed to the connector is built by its own
 * PathUtils, so joining and parsing follow the connector's rules. The file is read back with
 * System.IO while the connector is still open; the using block disposes the connector afterwards.
 */
using System;
using System.IO;
using System.Text;
using CydeTec.ConnectorsFramework;
using CydeTec.ConnectorsFramework.FileSystem;

namespace CydeTec.Examples
{
    /// <summary>
    /// ConnectorsFramework (002): UNC and URI path utilities, and the file system connector writing a
    /// folder and a dated file. <c>ConnectorsFramework [folder]</c> writes under the given folder
    /// (default: a new folder in the temp directory).
    /// </summary>
    public static class ConnectorsFrameworkExample
    {
        /// <summary>
        /// Only args[0] is read, as the root folder; any further arguments are ignored.
        /// </summary>
        public static void Run(string[] args)
        {
            Console.WriteLine("FormatPath(file://server/share): {0}", UncPathUtilities.FormatPath("file://server/share"));
            Console.WriteLine("IsValidFileSharePath(\\\\server\\share): {0}", UncPathUtilities.IsValidFileSharePath(@"\\server\share"));
            Console.WriteLine("GetFileName(//s/d/a.zip#in.txt): {0}", UncPathUtilities.GetFileName("//s/d/a.zip#in.txt"));

            var details = UriUtilities.GetUriDetails("http://www.example.com:8080/a/b.txt");
            Console.WriteLine("http://www.example.com:8080/a/b.txt: server {0}, domain {1}, parent {2}, name {3}, extension {4}, port {5}",
                details.UriServer, details.UriDomain, details.UriParentPath, details.NameEncoded, details.Extension, details.Port);
            Console.WriteLine("Resource type of http://server/share: {0}", UriUtilities.GetResourceType(new Uri("http://server/share")));

            // Without an argument, a GUID in "N" form (32 hex digits, no dashes) names a new
            // folder under the temp path, so repeated runs do not write into the same place.
            var root = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "connector-example-" + Guid.NewGuid().ToString("N"));
            using (var connector = new FileSystemConnector(true))
            {
                var folder = connector.PathUtils.CombinePath(root, "Inbox");
                var file = connector.PathUtils.CombinePath(folder, "note.txt");
                // Inbox is created before the file that goes into it.
                connector.CreateContainer(folder);
                // The content stream is disposed as soon as CreateFile returns, so the write has
                // to finish within that call.
                using (var content = new MemoryStream(Encoding.UTF8.GetBytes("Hello from the connector")))
                {
                    connector.CreateFile(file, content);
                }
                // The flags choose which dates are applied; the modified time is read back below,
                // so the printed value shows whether it took effect.
                connector.SetFileDates(file, SupportedDates.Created | SupportedDates.Modified, new DateTime(2020, 1, 2, 3, 4, 5), new DateTime(2021, 6, 7, 8, 9, 10), DateTime.Now);

                // The text and the last write time come straight from System.IO rather than the
                // connector, so they show what actually reached disk; GetLastWriteTime reports
                // local time.
                Console.WriteLine("{0} connector wrote {1} ({2}, type {3}): \"{4}\", modified {5:yyyy-MM-dd HH:mm:ss}",
                    connector.Name, file, connector.PathUtils.GetFileName(file), connector.PathUtils.GetResourceType(file).TypeId,
                    File.ReadAllText(file), File.GetLastWriteTime(file));
                // Whatever GetParents returns is joined with " > ".
                Console.WriteLine("Parents of {0}: {1}", file, string.Join(" > ", connector.PathUtils.GetParents(file)));
            }
        }
    }
}
