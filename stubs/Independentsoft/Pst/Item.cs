// Stand-in for Independentsoft.Pst.Item and its kinds (Message, Contact, Appointment, Task, Note):
// one PST item read through libpff. The kind follows the item's message class.
using System;

namespace Independentsoft.Pst
{
    /// <summary>
    /// Wraps a libpff item handle, reading its id, subject, normalized subject (falling back to the
    /// subject) and delivery and modification times once in the constructor. Create picks the kind
    /// from the message class, matched case-insensitively either exactly or as a dotted prefix, so
    /// "IPM.Note.SMIME" gives a Message and an unknown class a plain Item. The time getters throw
    /// when a time is missing. GetMessageFile reads the sender, message id, submit time and both
    /// bodies on each call; a body is null when LibPff.Check reports failure and empty when its
    /// size is at most one byte.
    /// </summary>
    public class Item
    {
        private readonly IntPtr _handle;
        private readonly DateTime? _deliveryTime;
        private readonly DateTime? _lastModificationTime;

        internal Item(IntPtr handle)
        {
            _handle = handle;
            uint id;
            var error = IntPtr.Zero;
            LibPff.Check(LibPff.libpff_item_get_identifier(handle, out id, ref error), error, "Unable to read the item id");
            Id = id;
            Subject = LibPff.GetString(handle, LibPff.Subject);
            NormalizedSubject = LibPff.GetString(handle, LibPff.NormalizedSubject) ?? Subject;
            _deliveryTime = LibPff.GetTime(handle, LibPff.DeliveryTime);
            _lastModificationTime = LibPff.GetTime(handle, LibPff.LastModificationTime);
        }

        internal static Item Create(IntPtr handle)
        {
            var messageClass = LibPff.GetString(handle, LibPff.MessageClass) ?? string.Empty;
            if (Is(messageClass, "IPM.Contact"))
                return new Contact(handle);
            if (Is(messageClass, "IPM.Appointment"))
                return new Appointment(handle);
            if (Is(messageClass, "IPM.Task"))
                return new Task(handle);
            if (Is(messageClass, "IPM.StickyNote"))
                return new Note(handle);
            if (Is(messageClass, "IPM.Note") || Is(messageClass, "IPM.Post") || Is(messageClass, "IPM.Schedule.Meeting")
                || messageClass.StartsWith("REPORT.", StringComparison.OrdinalIgnoreCase))
                return new Message(handle);
            return new Item(handle);
        }

        private static bool Is(string messageClass, string kind)
        {
            return messageClass.Equals(kind, StringComparison.OrdinalIgnoreCase)
                || messageClass.StartsWith(kind + ".", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The item's node id.
        /// </summary>
        public long Id { get; private set; }

        public string Subject { get; private set; }

        public string NormalizedSubject { get; private set; }

        /// <summary>
        /// Throws when the item has no delivery time.
        /// </summary>
        public DateTime MessageDeliveryTime
        {
            get
            {
                if (_deliveryTime == null)
                    throw new InvalidOperationException("The item has no delivery time.");
                return _deliveryTime.Value;
            }
        }

        /// <summary>
        /// Throws when the item has no last modification time.
        /// </summary>
        public DateTime LastModificationTime
        {
            get
            {
                if (_lastModificationTime == null)
                    throw new InvalidOperationException("The item has no last modification time.");
                return _lastModificationTime.Value;
            }
        }

        /// <summary>
        /// The item as a message that can be saved as MSG or converted to MIME.
        /// </summary>
        public Independentsoft.Msg.Message GetMessageFile()
        {
            return new Independentsoft.Msg.Message
            {
                Subject = Subject,
                SenderName = LibPff.GetString(_handle, LibPff.SenderName),
                SenderEmailAddress = LibPff.GetString(_handle, LibPff.SenderEmailAddress),
                InternetMessageId = LibPff.GetString(_handle, LibPff.InternetMessageId),
                MessageDeliveryTime = _deliveryTime,
                ClientSubmitTime = LibPff.GetTime(_handle, LibPff.ClientSubmitTime),
                Body = ReadBody(LibPff.libpff_message_get_plain_text_body_size, LibPff.libpff_message_get_plain_text_body),
                BodyHtmlText = ReadBody(LibPff.libpff_message_get_html_body_size, LibPff.libpff_message_get_html_body)
            };
        }

        private delegate int BodySize(IntPtr message, out UIntPtr size, ref IntPtr error);
        private delegate int BodyRead(IntPtr message, byte[] body, UIntPtr size, ref IntPtr error);

        private string ReadBody(BodySize getSize, BodyRead read)
        {
            UIntPtr size;
            var error = IntPtr.Zero;
            if (!LibPff.Check(getSize(_handle, out size, ref error), error, "Unable to read the body size"))
                return null;
            if ((ulong)size <= 1)
                return string.Empty;
            var buffer = new byte[(int)size];
            if (!LibPff.Check(read(_handle, buffer, size, ref error), error, "Unable to read the body"))
                return null;
            return LibPff.Utf8(buffer);
        }
    }

    public class Message : Item
    {
        internal Message(IntPtr handle) : base(handle)
        {
        }
    }

    public class Contact : Item
    {
        internal Contact(IntPtr handle) : base(handle)
        {
        }
    }

    public class Appointment : Item
    {
        internal Appointment(IntPtr handle) : base(handle)
        {
        }
    }

    public class Task : Item
    {
        internal Task(IntPtr handle) : base(handle)
        {
        }
    }

    public class Note : Item
    {
        internal Note(IntPtr handle) : base(handle)
        {
        }
    }
}
