/*
 * Contract for a check that tests a stream against a single file format.
 */
using System.IO;

namespace CydeTec.IO.FileFormat
{
    internal interface IFileFormatCheck
    {
        bool IsFileFormat(Stream fileStream);

        string FileType { get; }

        FileFormatClass FileFormatClass { get; }
    }
}
