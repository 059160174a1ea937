/*
 * The contract for expanding one archive into a destination in one output format.
 */
namespace ArchiveBurster.Core.Model
{
    internal interface IArchiveBurster
    {
        void Burst(string sourceFilePath, string destinationLocation, string extension);
    }
}
