// Stand-in for Independentsoft.Pst: the calls into Debian's libpff (package libpff1) that the
// PST classes of this stand-in use.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Independentsoft.Pst
{
    /// <summary>
    /// Declares the libpff entry points that the PST classes call, the entry-type constants they
    /// read, and helpers that wrap the common reads. Each helper starts with a zeroed error handle
    /// and passes the return code to Check. Check turns -1 into a PstException carrying libpff's
    /// formatted error text, then frees that error. It turns 0 into false and 1 into true.
    /// GetString and GetBinary first ask for the value's size, then fill a buffer of that size; a
    /// property that is not there gives null, and a string size of 0 or 1 gives an empty string.
    /// GetTime reads the FILETIME as UTC, and Free zeroes the caller's handle.
    /// </summary>
    internal static class LibPff
    {
        private const string Library = "libpff.so.1";
        internal const int OpenRead = 1;

        internal const uint DisplayName = 0x3001;
        internal const uint MessageClass = 0x001a;
        internal const uint Subject = 0x0037;
        internal const uint NormalizedSubject = 0x0e1d;
        internal const uint SenderName = 0x0c1a;
        internal const uint SenderEmailAddress = 0x0c1f;
        internal const uint InternetMessageId = 0x1035;
        internal const uint DeliveryTime = 0x0e06;
        internal const uint ClientSubmitTime = 0x0039;
        internal const uint LastModificationTime = 0x3008;
        internal const uint IpmSubTreeEntryId = 0x35e0;

        [DllImport(Library)] internal static extern int libpff_file_initialize(ref IntPtr file, ref IntPtr error);
        [DllImport(Library)] internal static extern int libpff_file_open(IntPtr file, byte[] filename, int accessFlags, ref IntPtr error);
        [DllImport(Library)] internal static extern int libpff_file_close(IntPtr file, ref IntPtr error);
        [DllImport(Library)] internal static extern int libpff_file_free(ref IntPtr file, ref IntPtr error);
        [DllImport(Library)] internal static extern int libpff_file_get_root_folder(IntPtr file, ref IntPtr rootFolder, ref IntPtr error);
        [DllImport(Library)] internal static extern int libpff_file_get_message_store(IntPtr file, ref IntPtr messageStore, ref IntPtr error);
        [DllImport(Library)] internal static extern int libpff_file_get_item_by_identifier(IntPtr file, uint identifier, ref IntPtr item, ref IntPtr error);

        [DllImport(Library)] internal static extern int libpff_item_free(ref IntPtr item, ref IntPtr error);
        [DllImport(Library)] internal static extern int libpff_item_get_identifier(IntPtr item, out uint identifier, ref IntPtr error);
        [DllImport(Library)] internal static extern int libpff_item_get_entry_value_utf8_string_size(IntPtr item, int recordSet, uint entryType, out UIntPtr size, byte flags, ref IntPtr error);
        [DllImport(Library)] internal static extern int libpff_item_get_entry_value_utf8_string(IntPtr item, int recordSet, uint entryType, byte[] value, UIntPtr size, byte flags, ref IntPtr error);
        [DllImport(Library)] internal static extern int libpff_item_get_entry_value_filetime(IntPtr item, int recordSet, uint entryType, out ulong value, byte flags, ref IntPtr error);
        [DllImport(Library)] internal static extern int libpff_item_get_entry_value_binary_data_size(IntPtr item, int recordSet, uint entryType, out UIntPtr size, byte flags, ref IntPtr error);
        [DllImport(Library)] internal static extern int libpff_item_get_entry_value_binary_data(IntPtr item, int recordSet, uint entryType, byte[] value, UIntPtr size, byte flags, ref IntPtr error);

        [DllImport(Library)] internal static extern int libpff_folder_get_number_of_sub_folders(IntPtr folder, out int count, ref IntPtr error);
        [DllImport(Library)] internal static extern int libpff_folder_get_sub_folder(IntPtr folder, int index, ref IntPtr subFolder, ref IntPtr error);
        [DllImport(Library)] internal static extern int libpff_folder_get_number_of_sub_messages(IntPtr folder, out int count, ref IntPtr error);
        [DllImport(Library)] internal static extern int libpff_folder_get_sub_message(IntPtr folder, int index, ref IntPtr message, ref IntPtr error);

        [DllImport(Library)] internal static extern int libpff_message_get_plain_text_body_size(IntPtr message, out UIntPtr size, ref IntPtr error);
        [DllImport(Library)] internal static extern int libpff_message_get_plain_text_body(IntPtr message, byte[] body, UIntPtr size, ref IntPtr error);
        [DllImport(Library)] internal static extern int libpff_message_get_html_body_size(IntPtr message, out UIntPtr size, ref IntPtr error);
        [DllImport(Library)] internal static extern int libpff_message_get_html_body(IntPtr message, byte[] body, UIntPtr size, ref IntPtr error);

        [DllImport(Library)] private static extern int libpff_error_sprint(IntPtr error, byte[] text, UIntPtr size);
        [DllImport(Library)] private static extern void libpff_error_free(ref IntPtr error);

        /// <summary>
        /// Throws with libpff's own message when a call returned -1; returns false when the value
        /// is not there (0) and true when it is (1).
        /// </summary>
        internal static bool Check(int result, IntPtr error, string what)
        {
            if (result == -1)
            {
                var text = what;
                if (error != IntPtr.Zero)
                {
                    var buffer = new byte[4096];
                    if (libpff_error_sprint(error, buffer, (UIntPtr)buffer.Length) > 0)
                        text = what + ": " + Encoding.UTF8.GetString(buffer).TrimEnd('\0', '\n');
                    libpff_error_free(ref error);
                }
                throw new PstException(text);
            }
            return result == 1;
        }

        internal static string GetString(IntPtr item, uint entryType)
        {
            var error = IntPtr.Zero;
            UIntPtr size;
            if (!Check(libpff_item_get_entry_value_utf8_string_size(item, 0, entryType, out size, 0, ref error), error, "Unable to read property size"))
                return null;
            if ((ulong)size <= 1)
                return string.Empty;
            var buffer = new byte[(int)size];
            if (!Check(libpff_item_get_entry_value_utf8_string(item, 0, entryType, buffer, size, 0, ref error), error, "Unable to read property"))
                return null;
            return Utf8(buffer);
        }

        internal static DateTime? GetTime(IntPtr item, uint entryType)
        {
            var error = IntPtr.Zero;
            ulong fileTime;
            if (!Check(libpff_item_get_entry_value_filetime(item, 0, entryType, out fileTime, 0, ref error), error, "Unable to read time"))
                return null;
            return DateTime.FromFileTimeUtc((long)fileTime);
        }

        internal static byte[] GetBinary(IntPtr item, uint entryType)
        {
            var error = IntPtr.Zero;
            UIntPtr size;
            if (!Check(libpff_item_get_entry_value_binary_data_size(item, 0, entryType, out size, 0, ref error), error, "Unable to read property size"))
                return null;
            var buffer = new byte[(int)size];
            Check(libpff_item_get_entry_value_binary_data(item, 0, entryType, buffer, size, 0, ref error), error, "Unable to read property");
            return buffer;
        }

        /// <summary>
        /// Sizes given by libpff include the terminating NUL.
        /// </summary>
        internal static string Utf8(byte[] buffer)
        {
            var length = Array.IndexOf(buffer, (byte)0);
            return Encoding.UTF8.GetString(buffer, 0, length < 0 ? buffer.Length : length);
        }

        internal static void Free(ref IntPtr item)
        {
            var error = IntPtr.Zero;
            if (item != IntPtr.Zero)
                Check(libpff_item_free(ref item, ref error), error, "Unable to free item");
            item = IntPtr.Zero;
        }
    }

    /// <summary>
    /// A PST file that libpff could not read.
    /// </summary>
    public class PstException : Exception
    {
        public PstException(string message) : base(message)
        {
        }
    }
}
