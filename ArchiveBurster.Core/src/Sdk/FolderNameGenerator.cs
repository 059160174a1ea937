/*
 * Picks a folder path under a destination that does not exist yet, after replacing invalid
 * characters in the name.
 */
using System.IO;

namespace ArchiveBurster.Core.Sdk
{
    public class FolderNameGenerator : NodeNameGenerator, IFolderNameGenerator
    {
        public string Generate(string destinationLocation, string newFolder)
        {
            var safeFolder = CreateSafeFolderNodeName(newFolder);
            var finalFolder = safeFolder;
            var possibleFolder = finalFolder;
            var index = 0;
            while (true)
            {
                // The first candidate carries no suffix; after that "Inbox" becomes "Inbox (1)",
                // then "Inbox (2)", until neither a file nor a directory has that path.
                if (index != 0)
                    finalFolder = string.Format("{0} ({1})", safeFolder, index);
                possibleFolder = Path.Combine(destinationLocation, finalFolder);
                if (!Exists(possibleFolder))
                    break;
                index++;
            }
            return possibleFolder;
        }
    }
    
    public interface IFolderNameGenerator
    {
        string Generate(string destinationLocation, string newFolder);
    }
}
