/*
 * Writes FileDefinition lists into zip archives and reads single named entries back out.
 * CreateZipFileMemoryStream streams each definition's content through a ZipOutputStream.
 * WriteZipFileStream aims it at a new file and returns the file size, while WriteZipFile adds
 * files by path through ZipFile updates and returns the entry count. The readers open the archive,
 * find the entry by name and return it as an in-memory stream, an XML-deserialized object or a
 * lazy sequence of CSV records.
 */
using CsvHelper;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace CydeTec.Core.IO
{
    public static class ZipHelper
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        public static void CreateZipFileMemoryStream(IEnumerable<FileDefinition> fileDefinitions, Stream outputStream, int bufferSize = 10*1024)
        {
            #region Guards

            Guard.NotNull(() => fileDefinitions, fileDefinitions);

            #endregion

            var buffer = new byte[bufferSize];

            // IsStreamOwner makes disposing the zip stream close outputStream as well, so callers
            // get a closed stream back.
            using (var zipStream = new ZipOutputStream(outputStream, bufferSize) { IsStreamOwner = true })
            {
                // Level 3 on the 0 to 9 scale favours speed over size.
                zipStream.SetLevel(3);

                foreach (var fileDefinition in fileDefinitions)
                {
                    using (var fileStream = fileDefinition.ContentStream)
                    {
                        Log.Info("Processing {0}", fileDefinition.FileName);

                        // The entry is named by FileName, while FilePath only supplies the bytes.
                        var entry = new ZipEntry(fileDefinition.FileName)
                        {
                            DateTime = SystemTime.Now
                        };

                        zipStream.PutNextEntry(entry);

                        StreamUtils.Copy(fileStream, zipStream, buffer);

                        // Closing the entry writes its sizes and checksum before the next
                        // PutNextEntry.
                        zipStream.CloseEntry();
                        zipStream.Flush();
                    }
                }

                // Finish writes the central directory, without which the archive cannot be read.
                zipStream.Finish();
            }
        }

        public static long WriteZipFileStream(string zipFilePath, IEnumerable<FileDefinition> fileDefinitions)
        {
            #region Guards

            Guard.NotNullOrEmpty(() => zipFilePath, zipFilePath);
            Guard.NotNull(() => fileDefinitions, fileDefinitions);

            #endregion

            Log.Info("Starting preparation of zip file: {0}", zipFilePath);

            try
            {
                using (var fileStream = File.Create(zipFilePath))
                {
                    CreateZipFileMemoryStream(fileDefinitions, fileStream);

					
                    // CreateZipFileMemoryStream has already closed fileStream through
                    // IsStreamOwner, so this length is that of the complete archive.
                    return new FileInfo(zipFilePath).Length;
                }
            }
            catch (Exception e)
            {
                // Rethrowing with throw keeps the original stack trace; a partly written file may
                // remain on disk.
                Log.Error("Exception while writing zip file", e);
                throw;
            }
        }

        public static long WriteZipFile(string zipFilePath, IEnumerable<FileDefinition> fileDefinitions)
        {
            #region Guards

            Guard.NotNullOrEmpty(() => zipFilePath, zipFilePath);
            Guard.NotNull(() => fileDefinitions, fileDefinitions);

            #endregion

            Log.Info("Starting preparation of zip file: {0}", zipFilePath);

            long entryCount;

            try
            {
                // Any existing file is removed so that the archive holds only the given files.
                if (File.Exists(zipFilePath))
                    File.Delete(zipFilePath);

                var zipFile = ZipFile.Create(zipFilePath);
                try
                {
                    // Turning Zip64 on allows archives beyond the classic 4 GB and 65535-entry
                    // limits.
                    zipFile.UseZip64 = UseZip64.On;

                    foreach (var fileDefinition in fileDefinitions)
                    {
                        // Each file is committed on its own, so files added before a failure stay
                        // in the archive.
                        zipFile.BeginUpdate();
                        zipFile.Add(fileDefinition.FilePath, fileDefinition.FileName);
                        zipFile.CommitUpdate();
                    }
                }
                finally
                {
                    // Get count before file is closed
                    entryCount = zipFile.Count;

                    zipFile.Close();
                }
            }
            catch (Exception e)
            {
                Log.Error("Exception while writing zip file", e);
                throw;
            }

            // This is an entry count, not a byte size as WriteZipFileStream returns.
            return entryCount;
        }

        public static bool ContainsFile(string zipFilePath, string fileName, bool ignoreCase = true)
        {
            #region Guards

            Guard.NotNullOrEmpty(() => zipFilePath, zipFilePath);
            Guard.NotNullOrEmpty(() => fileName, fileName);

            #endregion

            using (var fileStream = File.OpenRead(zipFilePath))
            using (var file = new ZipFile(fileStream))
            {
                return file.FindEntry(fileName, ignoreCase) != -1;
            }
        }

        public static Stream ParseFileStream(string zipFilePath, string fileName, bool ignoreCase = true)
        {
            #region Guards

            Guard.NotNullOrEmpty(() => zipFilePath, zipFilePath);
            Guard.NotNullOrEmpty(() => fileName, fileName);

            #endregion

            using (var fileStream = File.OpenRead(zipFilePath))
            using (var file = new ZipFile(fileStream))
            {
                var i = file.FindEntry(fileName, ignoreCase);

                if (i == -1) return null;

                // The entry is copied into memory because the archive closes when this method
                // returns; the caller owns the stream, and null means that no entry matched.
                var memStream = new MemoryStream();
                file.GetInputStream(i).CopyTo(memStream);
                memStream.Position = 0;

                return memStream;
            }
        }

        public static T ParseXmlFile<T>(string zipFilePath, string fileName, bool ignoreCase = true) where T : class
        {
            #region Guards

            Guard.NotNullOrEmpty(() => zipFilePath, zipFilePath);
            Guard.NotNullOrEmpty(() => fileName, fileName);

            #endregion

            using (var fileStream = File.OpenRead(zipFilePath))
            using (var file = new ZipFile(fileStream))
            {
                var zipFileEntryIndex = file.FindEntry(fileName, ignoreCase);

                if (zipFileEntryIndex == -1)
                    return null;

                // The text is decoded as UTF-8 unless a byte order mark says otherwise.
                using (var entryStream = file.GetInputStream(zipFileEntryIndex))
                using (var xmlReader = System.Xml.XmlReader.Create(
                    new StreamReader(entryStream, Encoding.UTF8)))
                {
                    // Skips the declaration and whitespace to reach the root element.
                    xmlReader.MoveToContent();
                    return (T)new XmlSerializer(typeof(T)).Deserialize(xmlReader);
                }
            }
        }

        /// <summary>
        /// As an iterator, nothing here runs until enumeration starts, the guards included. The
        /// archive stays open until enumeration ends or the enumerator is disposed.
        /// </summary>
        public static IEnumerable<T> ParseCsvFile<T>(string zipFilePath, string fileName, bool ignoreCase = true) where T : class
        {
            #region Guards

            Guard.NotNullOrEmpty(() => zipFilePath, zipFilePath);
            Guard.NotNullOrEmpty(() => fileName, fileName);

            #endregion

            using (var fileStream = File.OpenRead(zipFilePath))
            using (var file = new ZipFile(fileStream))
            {
                var i = file.FindEntry(fileName, ignoreCase);

                if (i == -1)
                {
                    // A missing entry yields one null element, not an empty sequence.
                    yield return null;
                    yield break;
                }

                using (var stream = file.GetInputStream(i))
                using (var reader = new StreamReader(stream))
                using (var csv = new CsvReader(reader))
                {
                    // Each Read advances one row, which GetRecord maps to T under CsvHelper's
                    // default configuration.
                    while (csv.Read())
                    {
                        yield return csv.GetRecord<T>();
                    }
                }
            }
        }
    }
}
