// Stand-in for Independentsoft.Pst.Folder: a PST folder read through libpff (its hierarchy table
// gives the sub folders, its contents table the items).
using System;
using System.Collections.Generic;

namespace Independentsoft.Pst
{
    public class Folder
    {
        private readonly PstFile _file;
        private readonly IntPtr _handle;

        internal Folder(PstFile file, IntPtr handle)
        {
            _file = file;
            _handle = handle;
            uint id;
            var error = IntPtr.Zero;
            LibPff.Check(LibPff.libpff_item_get_identifier(handle, out id, ref error), error, "Unable to read the folder id");
            Id = id;
            DisplayName = LibPff.GetString(handle, LibPff.DisplayName);
        }

        /// <summary>
        /// The folder's node id.
        /// </summary>
        public long Id { get; private set; }

        public string DisplayName { get; private set; }

        public int ItemCount
        {
            get
            {
                int count;
                var error = IntPtr.Zero;
                LibPff.Check(LibPff.libpff_folder_get_number_of_sub_messages(_handle, out count, ref error), error, "Unable to count the items of " + DisplayName);
                return count;
            }
        }

        public bool HasSubFolders
        {
            get { return SubFolderCount > 0; }
        }

        private int SubFolderCount
        {
            get
            {
                int count;
                var error = IntPtr.Zero;
                LibPff.Check(LibPff.libpff_folder_get_number_of_sub_folders(_handle, out count, ref error), error, "Unable to count the folders of " + DisplayName);
                return count;
            }
        }

        /// <summary>
        /// The direct sub folders.
        /// </summary>
        public IList<Folder> GetFolders()
        {
            return GetFolders(false);
        }

        /// <summary>
        /// The direct sub folders, or with <paramref name="recursive"/> every folder below this one,
        /// each followed by its own sub folders.
        /// </summary>
        public IList<Folder> GetFolders(bool recursive)
        {
            var folders = new List<Folder>();
            var count = SubFolderCount;
            for (var i = 0; i < count; i++)
            {
                var subFolder = IntPtr.Zero;
                var error = IntPtr.Zero;
                LibPff.Check(LibPff.libpff_folder_get_sub_folder(_handle, i, ref subFolder, ref error), error, "Unable to read a folder of " + DisplayName);
                var folder = new Folder(_file, _file.Register(subFolder));
                folders.Add(folder);
                if (recursive)
                    folders.AddRange(folder.GetFolders(true));
            }
            return folders;
        }

        /// <summary>
        /// The items at indexes <paramref name="from"/> to <paramref name="to"/>, both included;
        /// indexes past the last item are left out, so a page past the end is empty. Every item
        /// is read in full whatever <paramref name="loadAll"/> says.
        /// </summary>
        public IList<Item> GetItems(int from, int to, bool loadAll)
        {
            var items = new List<Item>();
            var last = Math.Min(to, ItemCount - 1);
            for (var i = Math.Max(from, 0); i <= last; i++)
            {
                var message = IntPtr.Zero;
                var error = IntPtr.Zero;
                LibPff.Check(LibPff.libpff_folder_get_sub_message(_handle, i, ref message, ref error), error, "Unable to read an item of " + DisplayName);
                items.Add(Item.Create(_file.Register(message)));
            }
            return items;
        }
    }
}
