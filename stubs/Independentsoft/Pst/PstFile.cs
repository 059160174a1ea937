// Stand-in for Independentsoft.Pst.PstFile: opens a PST file read-only through libpff and finds
// its mailbox root (the store's IPM subtree, "Top of Personal Folders").
using System;
using System.Collections.Generic;
using System.Text;

namespace Independentsoft.Pst
{
    public class PstFile : IDisposable
    {
        private IntPtr _file;
        private readonly List<IntPtr> _items = new List<IntPtr>();
        private Folder _mailboxRoot;

        public PstFile(string fileName)
        {
            var error = IntPtr.Zero;
            LibPff.Check(LibPff.libpff_file_initialize(ref _file, ref error), error, "Unable to create PST file");
            try
            {
                LibPff.Check(LibPff.libpff_file_open(_file, Encoding.UTF8.GetBytes(fileName + "\0"), LibPff.OpenRead, ref error), error, "Unable to open PST file " + fileName);
            }
            catch
            {
                LibPff.libpff_file_free(ref _file, ref error);
                throw;
            }
        }

        /// <summary>
        /// The folder the message store names as its IPM subtree; the PST's root folder when the
        /// store names none.
        /// </summary>
        public Folder MailboxRoot
        {
            get
            {
                if (_mailboxRoot == null)
                    _mailboxRoot = new Folder(this, FindMailboxRoot());
                return _mailboxRoot;
            }
        }

        private IntPtr FindMailboxRoot()
        {
            var error = IntPtr.Zero;
            var store = IntPtr.Zero;
            var folder = IntPtr.Zero;
            if (LibPff.Check(LibPff.libpff_file_get_message_store(Handle, ref store, ref error), error, "Unable to read the message store"))
            {
                // An entry id is 4 bytes of flags, a 16-byte provider id and the folder's node id.
                var entryId = LibPff.GetBinary(store, LibPff.IpmSubTreeEntryId);
                LibPff.Free(ref store);
                if (entryId != null && entryId.Length >= 24
                    && LibPff.Check(LibPff.libpff_file_get_item_by_identifier(Handle, BitConverter.ToUInt32(entryId, 20), ref folder, ref error), error, "Unable to read the IPM subtree"))
                    return Register(folder);
            }
            LibPff.Check(LibPff.libpff_file_get_root_folder(Handle, ref folder, ref error), error, "Unable to read the root folder");
            return Register(folder);
        }

        internal IntPtr Handle
        {
            get
            {
                if (_file == IntPtr.Zero)
                    throw new ObjectDisposedException(nameof(PstFile));
                return _file;
            }
        }

        /// <summary>
        /// Item handles stay open until the file is disposed, so folders and items can be read
        /// again later.
        /// </summary>
        internal IntPtr Register(IntPtr item)
        {
            _items.Add(item);
            return item;
        }

        public void Dispose()
        {
            if (_file == IntPtr.Zero)
                return;
            var error = IntPtr.Zero;
            for (var i = 0; i < _items.Count; i++)
            {
                var item = _items[i];
                LibPff.libpff_item_free(ref item, ref error);
            }
            _items.Clear();
            LibPff.libpff_file_close(_file, ref error);
            LibPff.libpff_file_free(ref _file, ref error);
            _file = IntPtr.Zero;
        }
    }
}
