/*
 * Pairs a display name with a path on disk and opens that path for reading when asked.
 */
using System.IO;

namespace CydeTec.Core.IO
{
    public class FileDefinition
    {
        public FileDefinition(string fileName, string filePath)
        {
            #region Guards

            Guard.NotNullOrEmpty(() => fileName, fileName);
            Guard.NotNullOrEmpty(() => filePath, filePath);
            #endregion

            FileName = fileName;
            FilePath = filePath;
        }

        public string FileName { get; private set; }
        public string FilePath { get; private set; }

        /// <summary>
        /// Each access opens a new read-only FileStream, which the caller must dispose.
        /// </summary>
        public Stream ContentStream => new FileStream(FilePath, FileMode.Open, FileAccess.Read);
    }
}
