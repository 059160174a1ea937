/*
 * A tree node that pairs a PST folder and its id with the output directory path made for it;
 * AddFolder builds a tree that mirrors the mailbox.
 */
using System.Collections.Generic;
using Independentsoft.Pst;

namespace ArchiveBurster.Core.Model
{
    public class HierarchicalFolder 
    {
        public HierarchicalFolder()
        {
            Children = new List<HierarchicalFolder>();
        }

        public long Id { get; set; }

        public string Path { get; set; }
        public Folder Folder { get; set; }

        public IList<HierarchicalFolder> Children { get; private set; }
        public void AddFolder(HierarchicalFolder folder)
        {
            Children.Add(folder);
        }
    }
}
