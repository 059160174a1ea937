/*
 * Categories of file format that a format check can report for a stream.
 */
namespace CydeTec.IO.FileFormat
{
    public enum FileFormatClass
    {
        Uninitialised,
        Unknown,
        Office2003,
        OfficeXml,
        Email       
    }
}
