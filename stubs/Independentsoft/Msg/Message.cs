// Stand-in for Independentsoft.Msg.Message: a message taken from a PST item, saved as an Outlook
// MSG file by MsgKit or converted to a MIME message by MimeKit.
using System;
using System.IO;

namespace Independentsoft.Msg
{
    public class Message
    {
        public string MessageClass { get; set; }
        public string Subject { get; set; }
        public string SenderName { get; set; }
        public string SenderEmailAddress { get; set; }
        public string DisplayTo { get; set; }
        public string DisplayCc { get; set; }
        public string InternetMessageId { get; set; }
        public DateTime? MessageDeliveryTime { get; set; }
        public DateTime? ClientSubmitTime { get; set; }
        public DateTime? LastModificationTime { get; set; }
        public string Body { get; set; }
        public string BodyHtmlText { get; set; }

        /// <summary>
        /// Writes the message to the stream as an Outlook MSG file.
        /// </summary>
        public void Save(Stream stream)
        {
            var sender = new MsgKit.Sender(SenderEmailAddress ?? string.Empty, SenderName ?? string.Empty);
            using (var email = new MsgKit.Email(sender, Subject ?? string.Empty))
            {
                email.BodyText = Body;
                email.BodyHtml = BodyHtmlText;
                email.SentOn = ClientSubmitTime ?? MessageDeliveryTime;
                email.ReceivedOn = MessageDeliveryTime;
                if (!string.IsNullOrEmpty(InternetMessageId))
                    email.InternetMessageId = InternetMessageId;
                email.Save(stream);
            }
        }

        /// <summary>
        /// The message as a MIME (RFC 822) message.
        /// </summary>
        public MimeMessage ConvertToMimeMessage()
        {
            var mime = new MimeKit.MimeMessage();
            if (!string.IsNullOrEmpty(SenderEmailAddress) || !string.IsNullOrEmpty(SenderName))
                mime.From.Add(new MimeKit.MailboxAddress(SenderName ?? string.Empty, SenderEmailAddress ?? string.Empty));
            mime.Subject = Subject ?? string.Empty;
            var date = MessageDeliveryTime ?? ClientSubmitTime;
            if (date != null)
                mime.Date = new DateTimeOffset(date.Value);
            if (!string.IsNullOrEmpty(InternetMessageId))
                mime.MessageId = InternetMessageId.Trim('<', '>');
            var body = new MimeKit.BodyBuilder { TextBody = Body, HtmlBody = BodyHtmlText };
            mime.Body = body.ToMessageBody();
            return new MimeMessage(mime);
        }
    }

    /// <summary>
    /// A MIME message that saves itself as an EML file.
    /// </summary>
    public class MimeMessage
    {
        private readonly MimeKit.MimeMessage _message;

        internal MimeMessage(MimeKit.MimeMessage message)
        {
            _message = message;
        }

        public string Subject
        {
            get { return _message.Subject; }
        }

        public void Save(Stream stream)
        {
            _message.WriteTo(stream);
        }
    }
}
