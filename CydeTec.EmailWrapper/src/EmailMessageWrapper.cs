using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using CydeTec.EmailWrapper;

using MsgReader.Mime;
using MsgReader.Outlook;
using System.Configuration;

namespace CydeTec.EmailWrapper
{
    /// <summary>
    /// A wrapper for a simple email message, providing a simple API
    /// to get the most commonly use data.
    /// </summary>
    public class EmailMessageWrapper: IDisposable
    {
        private readonly MsgReader.Outlook.Storage.Message _outlookMessage;
        private readonly MsgReader.Outlook.Storage.Message _wrapperMessage;
        private readonly MsgReader.Mime.Message _mimeMessage;
        bool _disposed;
        private bool IsOutlookMessage =>  _outlookMessage != null;
        private const string ThreadIndexHeader = "Thread-Index";

        /// <summary>
        /// Creates an instance of an EmailMessageWrapper.
        /// </summary>
        /// <param name="fileStream">
        /// A stream supplying an Outlook or Mime file.
        /// </param>
        /// <param name="fileTypeId">
        /// The fileTypeid contained within the SMTPU collection.
        /// </param>
        public EmailMessageWrapper(Stream fileStream, int fileTypeId)
        {

            // Missing or malformed settings yield empty id lists, so every fileTypeId then falls
            // through to the ArgumentException below.
            var mimeIds = SplitIntegers(ConfigurationManager.AppSettings["MimeFileIds"]);
            var outlookIds = SplitIntegers(ConfigurationManager.AppSettings["OutlookFileIds"]);
         

            // Mime ids are checked first, so an id listed under both settings is parsed as MIME.
            if (mimeIds.Contains(fileTypeId))
            {
                //lacking a seekable stream, parse the passed stream.
                using (var ms = new MemoryStream())
                {
                    // The whole stream is read into memory because the MIME parser here takes a
                    // byte array; the stream is left at its end and is not closed by this class.
                    fileStream.CopyTo(ms);
                    _mimeMessage = new MsgReader.Mime.Message(ms.ToArray(), true);
                }

                // no error checking against the Oracle type here - allows us to support any email
                // file type from the EMAIL type.
            }
            else if (outlookIds.Contains(fileTypeId))
            {
                bool wrappedMessage;
                // A missing or unparsable setting leaves wrappedMessage false, so Outlook files
                // are then read directly rather than as journal-wrapped envelopes.
                bool.TryParse(ConfigurationManager.AppSettings["OutlookJournalWrappedMessageFormat"],
                        out wrappedMessage);

                if (wrappedMessage)
                {
                    _wrapperMessage = new MsgReader.Outlook.Storage.Message( fileStream,
                                    FileAccess.Read);

                    // In journal-wrapped format the outer message is only an envelope, and
                    // analysis runs on its one attached message; zero or several attachments are
                    // rejected.
                    if (_wrapperMessage.Attachments.Count != 1)
                        throw new ApplicationException("Analysing Outlook files as 'journal wrapped message' format but did not find single attachment in Outlook file to use for analysis.");

                    // The single attachment must itself be an Outlook message; a plain file
                    // attachment makes the "as" cast yield null and the constructor throws.
                    _outlookMessage = (_wrapperMessage.Attachments.First() as MsgReader.Outlook.Storage.Message)
                            ?? throw new ApplicationException("Analysing Outlook files as 'journal wrapped message' format but attachment file was not recognized as an Outlook Storage Message.");
                }
                else
                {
                    _outlookMessage = new MsgReader.Outlook.Storage.Message(fileStream,
                                       FileAccess.Read);
                }
                // no error checking against the Oracle type here - allows us to support any email
                // file type from the EMAIL type.
            }
            else
            {
                throw new ArgumentException("fileTypeId must be valid a valid Oracle email file type", "fileTypeId");
            }
        }

        /// <summary>
        /// Takes a list of integers in form "1,2,3" and splits these into an enumerable prooperty.  If list is not parsable into integers or is empty
        /// returns an empty list of integers.
        /// </summary>
        /// <param name="idList"></param>
        private static IEnumerable<int> SplitIntegers(string idList)
        {
            string[] idArray;
            IEnumerable<int> retValue;

            // A null setting makes Split throw, and one non-numeric entry makes Parse throw;
            // either way the whole list becomes empty rather than partly parsed. For example
            // "3,,7" gives 3 and 7, while "3,x" gives nothing.
            try
            {
                idArray = idList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // ToList forces parsing inside the try, so a bad entry is caught here rather than
                // when the result is enumerated later.
                retValue = idArray.Select(idString => Int32.Parse(idString)).ToList();
            }
            catch
            {
                retValue = new int[0]; // empty enumerable of integers
            }

            return retValue;
        }

        /// <summary>
        /// Creates an instance of an EmailMessageWrapper.
        /// </summary>
        /// <param name="filePath">
        /// Path of the file to process.
        /// </param>
        /// <param name="isOutlookMessage">
        /// If true, wraps the file as an Outlook file.
        /// </param>
        public EmailMessageWrapper(string filePath, bool isOutlookMessage)
        {
            // This overload takes the format directly and never applies the journal-wrapped
            // setting, so a wrapped file is read as its outer message.
            if (isOutlookMessage)
            {
                _outlookMessage = new MsgReader.Outlook.Storage.Message(filePath,
                    FileAccess.Read);
            }
            else
            {
                var file = File.ReadAllBytes(filePath);
                _mimeMessage = new MsgReader.Mime.Message(file, true);
            }
        }

        /// <summary>
        /// Resolves to whichever format was loaded, and the Get* overload is then chosen at runtime
        /// by the actual message type, so each Get* method needs both a Mime and an Outlook
        /// overload or the property fails at runtime.
        /// </summary>
        private dynamic EmailMessage =>
            !IsOutlookMessage ? _mimeMessage : _outlookMessage;


        public string Sender => GetSender(EmailMessage);

        /// <summary>
        /// Gets the collection of "to' addresses.
        /// </summary>
        public IEnumerable<string> To => GetToAddresses(EmailMessage);

        /// <summary>
        /// Gets the collection of "carbon copy" email addresses.
        /// </summary>
        public IEnumerable<string> Cc => GetCcAddresses(EmailMessage);

        /// <summary>
        /// Gets the collection of "blind carbon copy" email addresses.
        /// </summary>
        public IEnumerable<string> Bcc => GetBccAddresses(EmailMessage);

        /// <summary>
        /// Gets the Subject of the email.
        /// </summary>
        public string Subject => GetSubject(EmailMessage);

        /// <summary>
        /// Gets the Body of the email.
        /// </summary>
        public string Body => GetBody(EmailMessage);

        /// <summary>
        /// Gets the ThreadIndex string of the email, or null.
        /// </summary>
        public string ThreadIndex => GetThreadIndex(EmailMessage);

        /// <summary>
        /// Gets a list of attachments, or an empty list if there are none.
        /// </summary>
        public IEnumerable<string> Attachments => GetAttachments(EmailMessage);

        /// <summary>
        /// Gets a list of the file extensions of attachments, or an empty list if there are none.
        /// </summary>
        public IEnumerable<string> AttachmentExtensions => GetAttachmentExtensions(GetAttachments(EmailMessage));

        /// <summary>
        /// Gets the contents of all email attachments in a list of byte arrays (or null if no attachments).
        /// </summary>
        public IEnumerable<byte[]> AttachmentContents => GetAttachmentContents(EmailMessage);


        /// <summary>
        /// Gets the date when the email was sent, or NULL if unknown.
        /// MessageReader only has this date in MIME files.
        /// </summary>
        public DateTime? DateSent => GetDateSent(EmailMessage);

        /// <summary>
        /// Gets the date received, or the sent date when a MIME file has no usable Received date.
        /// </summary>
        public DateTime? DateReceived => GetDateReceived(EmailMessage);

        private static string GetSender(MsgReader.Outlook.Storage.Message msg)
        {
            if (msg.Sender != null)
            {
                if (!string.IsNullOrEmpty(msg.Sender.Email))
                {
                    // The address is returned only when it passes the pattern check; otherwise the
                    // display name is used, and null only when both are empty.
                    if (_emailAddressMatcher.IsMatch(msg.Sender.Email))
                        return (msg.Sender.Email);
                }
                if (!string.IsNullOrEmpty(msg.Sender.DisplayName))
                    return msg.Sender.DisplayName;
            }
            return null;
        }
        private static string GetSender(MsgReader.Mime.Message msg)
        {
            // From is returned only when it holds a valid mail address; a present but malformed
            // From gives null, never a display name.
            return msg.Headers?.From== null || !msg.Headers.From.HasValidMailAddress ? null : msg.Headers.From.MailAddress.Address;
        }
        private static IEnumerable<string> GetToAddresses(MsgReader.Outlook.Storage.Message msg)
        {
            return GetRecipients(msg, MsgReader.Outlook.RecipientType.To);
        }
        private static IEnumerable<string> GetToAddresses(MsgReader.Mime.Message msg)
        {
            return msg.Headers?.To == null || !msg.Headers.To.Any()
                    ? new List<string>()
                    : msg.Headers.To.Where(t => t.HasValidMailAddress).Select(t => t.MailAddress.Address);
        }
        private static IEnumerable<string> GetCcAddresses(MsgReader.Outlook.Storage.Message msg)
        {
            return GetRecipients(msg, MsgReader.Outlook.RecipientType.Cc);
        }
        private static IEnumerable<string> GetCcAddresses(MsgReader.Mime.Message msg)
        {
            return msg.Headers?.Cc == null || !msg.Headers.Cc.Any()
                    ? new List<string>()
                    : msg.Headers.Cc.Where(t => t.HasValidMailAddress).Select(t => t.MailAddress.Address);
        }
        private static IEnumerable<string> GetBccAddresses(MsgReader.Outlook.Storage.Message msg)
        {
            return GetRecipients(msg, MsgReader.Outlook.RecipientType.Bcc);
        }

        private static IEnumerable<string> GetBccAddresses(MsgReader.Mime.Message msg)
        {
            return msg.Headers?.Bcc == null || !msg.Headers.Bcc.Any()
                    ? new List<string>()
                    : msg.Headers.Bcc.Where(t => t.HasValidMailAddress).Select(t => t.MailAddress.Address);
        }
        private static string GetSubject(MsgReader.Outlook.Storage.Message msg)
        {
            return msg.Subject;
        }
        private static string GetSubject(MsgReader.Mime.Message msg)
        {
            // With no headers the subject is empty rather than null, unlike the Outlook path,
            // which returns whatever the library gives.
            return msg.Headers != null ? msg.Headers.Subject : String.Empty;
        }
        private static string GetBody(MsgReader.Outlook.Storage.Message msg)
        {
            return msg.BodyText;
        }
        private static string GetBody(MsgReader.Mime.Message msg)
        {
            // Plain text is preferred over HTML; a message with neither gives an empty string.
            if (msg.TextBody != null)
                return msg.TextBody.GetBodyAsText();
            else if (msg.HtmlBody != null)
                return msg.HtmlBody.GetBodyAsText();
            return String.Empty;
        }

        private static string GetThreadIndex(MsgReader.Outlook.Storage.Message msg)
        {
            // The key match is exact and case-sensitive, so a header stored as "thread-index" is
            // not found and null is returned.
            var hasThreadIndexHeader =
                    msg.Headers?.UnknownHeaders != null &&
                    msg.Headers.UnknownHeaders.AllKeys.Any(k => k.Equals(ThreadIndexHeader));

            return hasThreadIndexHeader ? msg.Headers.UnknownHeaders[ThreadIndexHeader] : null;
        }
        private static string GetThreadIndex(MsgReader.Mime.Message msg)
        {
            var hasThreadIndexHeader =
                    msg.Headers?.UnknownHeaders != null &&
                    msg.Headers.UnknownHeaders.AllKeys.Any(k => k.Equals(ThreadIndexHeader));

            return hasThreadIndexHeader
                        ? msg.Headers.UnknownHeaders[ThreadIndexHeader]
                        : null;
        }

        private static IEnumerable<string> GetAttachments(MsgReader.Outlook.Storage.Message msg)
        {
            return msg.Attachments == null || !msg.Attachments.Any()
                            ? new List<string>()
                            : msg.Attachments.Select(a => (string)GetMsgAttachmentName((dynamic)a));
        }

        // These outlook objects have no common base other than 'object', thus need this duplicated method overload; in this case the outlook object needs to
        // be cast dynamically because the type parameter types are recognized at runtime only.
        private static string GetMsgAttachmentName(MsgReader.Outlook.Storage.Attachment attachment) => attachment.FileName;
        private static string GetMsgAttachmentName(MsgReader.Outlook.Storage.Message attachedMessage) => attachedMessage.FileName;

        private static IEnumerable<string> GetAttachments(MsgReader.Mime.Message msg)
        {
            return msg.Attachments == null || !msg.Attachments.Any()
                            ? new List<string>()
                            : msg.Attachments.Select(a => a.FileName);
        }

        private static IEnumerable<byte[]> GetAttachmentContents(MsgReader.Mime.Message msg)
        {
            // Returns null, not an empty list, when there are no attachments, unlike Attachments
            // and AttachmentExtensions.
            if (msg.Attachments == null || !msg.Attachments.Any())
                return null;

            // extract all attachment contents to Byte strings.
            var allBytes = new List<byte[]>();
            foreach(var attachment in msg.Attachments)
            {
                allBytes.Add(attachment.Body);
            }

            return allBytes;
        }

        private static IEnumerable<byte[]> GetAttachmentContents(MsgReader.Outlook.Storage.Message msg)
        {
            if (msg.Attachments == null || !msg.Attachments.Any())
                return null;

            // extract all attachment contents to Byte strings.
            var allBytes = new List<byte[]>();

            foreach (var attachment in msg.Attachments)
            {
                // Only plain attachments and embedded messages add bytes; any other attachment
                // type is skipped, so the result can be shorter than Attachments.
                if (attachment is MsgReader.Outlook.Storage.Attachment bytes)
                {
                    allBytes.Add(bytes.Data);
                }
                else if (attachment is MsgReader.Outlook.Storage.Message message)
                {
                    // An Outlook Message is streamed using its SaveMethod, a Stream is then returned as an array of bytes in the
                    // stream's ToArray call.
                    using (var strm = new MemoryStream())
                    {
                        // An embedded message is serialized to get its bytes, so the result is its
                        // saved form.
                        message.Save(strm);
                        allBytes.Add(strm.ToArray());
                    }
                }
            }

            return allBytes;
        }

        /// <summary>
        /// Gets a set of the attachment file extensions, filtered to remove any blanks.
        /// </summary>
        /// <param name="attachmentNames"></param>
        /// <returns></returns>
        public IEnumerable<string> GetAttachmentExtensions(IEnumerable<string> attachmentNames)
        {
            IEnumerable<string> extensions;
            try
            {
                // Names without an extension are dropped, so the result can be shorter than
                // Attachments; a null list or failure yields an empty list.
                extensions = attachmentNames.Select(Path.GetExtension)
                                            .Where(e => !string.IsNullOrEmpty(e))
                                            .ToList();
            }
            catch (Exception)
            {
                extensions = new string[] { };
            }
            return extensions;
        }


        private static DateTime? GetDateSent(MsgReader.Outlook.Storage.Message msg)
        {
            return msg.SentOn?.UtcDateTime;
        }

        private static DateTime? GetDateSent(MsgReader.Mime.Message msg)
        {
            DateTime? extractedDate = msg.Headers?.DateSent.UtcDateTime;

            // The header reports a missing date as DateTime.MinValue, so that value is mapped to
            // null.
            return extractedDate == null || extractedDate == DateTime.MinValue
                        ? null
                        : extractedDate;
        }

        private static DateTime? GetDateReceived(MsgReader.Outlook.Storage.Message msg)
        {
            return msg.ReceivedOn?.UtcDateTime;
        }

        private static DateTime? GetDateReceived(MsgReader.Mime.Message msg)
        {
            // Only the first Received header is used; without one, or with an unset date, the sent
            // date is returned instead.
            var extractedDate = msg.Headers?.Received != null && msg.Headers.Received.Any()
                                    ? msg.Headers.Received.First().Date?.UtcDateTime ?? DateTime.MinValue
                                    : DateTime.MinValue;


            return extractedDate != DateTime.MinValue
                        ? extractedDate
                        : GetDateSent(msg);

        }

        private static IEnumerable<string> GetRecipients(MsgReader.Outlook.Storage.Message msg, MsgReader.Outlook.RecipientType recipientType)
        {
            return msg.Recipients == null || !msg.Recipients.Any()
                            ? new List<string>()
                            : msg.Recipients.Where(r => r.Type == recipientType).Select(r => r.Email);
        }
        protected void Dispose(bool disposing)
        {
            // The flag is set only when disposing is true, so a repeat call does nothing once
            // disposal has run.
            if (_disposed) return;

            if (disposing)
            {
                // The wrapper message is disposed along with the inner one; the MIME message is
                // not disposed here.
                _wrapperMessage?.Dispose();
                _outlookMessage?.Dispose();
                _disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~EmailMessageWrapper()
        {
            // The finalizer passes true, so managed members are disposed on the finalizer thread
            // too, when Dispose was never called.
            Dispose(true);
        }

        // Verify Email Address is of compliant structure based on RFC 822 criteria.  See: https://en.wikipedia.org/wiki/Email_address
        // note: this regex doesn't cover IPV6 email address formats. 
        private static Regex _emailAddressMatcher = new Regex("^(?(\")(\".+?(?<!\\\\)\"@)|(([0-9a-z]((\\.(?!\\.))|[-!#\\$%&'\\*\\+/=\\?\\^`\\{\\}\\|~\\w])*)(?<=[0-9a-z])@))(?(\\[)(\\[(\\d{1,3}\\.){3}\\d{1,3}\\])|(([0-9a-z][-\\w]*[0-9a-z]*\\.)+[a-z0-9][\\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase);
    }
}
