// Stand-in for Independentsoft.Msg.Message: a message taken from a PST item, saved as an Outlook
// MSG file by MsgKit or converted to a MIME message by MimeKit.
using System;
using System.IO;

namespace Independentsoft.Msg
{
    public class Message
    {
        public string Subject { get; set; }
        internal string SenderName { get; set; }
        internal string SenderEmailAddress { get; set; }
        internal string InternetMessageId { get; set; }
        internal DateTime? MessageDeliveryTime { get; set; }
        internal DateTime? ClientSubmitTime { get; set; }
        internal string Body { get; set; }
        internal string BodyHtmlText { get; set; }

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

        public void Save(Stream stream)
        {
            _message.WriteTo(stream);
        }
    }
}
