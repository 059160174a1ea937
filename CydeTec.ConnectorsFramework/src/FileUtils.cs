/*
 * Writes a byte array to disk, creating the file or overwriting it.
 */
using System.IO;

namespace CydeTec.ConnectorsFramework
{
    public class FileUtils : IFileUtils
    {
        public void SaveAsFile(byte[] bytes, string filePath)
        {
            File.WriteAllBytes(filePath, bytes);
        }
    }
}
