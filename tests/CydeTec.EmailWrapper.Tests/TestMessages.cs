/*
 * Builds the two messages the wrapper tests read. Eml returns a multipart MIME message with a text
 * body, a base64 attachment and a replaceable block of date headers. Msg returns the matching
 * Outlook message made with MsgKit. The ids 1 and 2 are what the tests pass to pick the MIME or
 * Outlook reader.
 */
using System;
using System.IO;
using System.Text;
using MsgKit;

namespace CydeTec.EmailWrapper.Tests
{
    /// <summary>
    /// Makes the messages the tests read: an EML as plain MIME text and an MSG written with MsgKit.
    /// </summary>
    internal static class TestMessages
    {
        public const int MimeFileId = 1;
        public const int OutlookFileId = 2;

        /// <summary>
        /// extraHeaders is placed between Subject and MIME-Version, and each of its lines must end
        /// in CRLF. The default supplies a Date header, and an empty string leaves the message with
        /// no date header.
        /// </summary>
        public static MemoryStream Eml(string extraHeaders = "Date: Tue, 01 Jun 2021 10:00:00 +0000\r\n")
        {
            // Boundary b1 separates the body from the attachment and "--b1--" closes the
            // multipart, and the attachment is the base64 form of the ASCII text 1,2,3.
            var text =
                "From: Alice <alice@example.com>\r\n" +
                "To: bob@example.com, Carol <carol@example.com>\r\n" +
                "Cc: dave@example.com\r\n" +
                "Subject: Quarterly report\r\n" +
                extraHeaders +
                "MIME-Version: 1.0\r\n" +
                "Content-Type: multipart/mixed; boundary=\"b1\"\r\n" +
                "\r\n" +
                "--b1\r\n" +
                "Content-Type: text/plain; charset=us-ascii\r\n" +
                "\r\n" +
                "Hello Bob\r\n" +
                "--b1\r\n" +
                "Content-Type: text/plain; name=\"figures.txt\"\r\n" +
                "Content-Disposition: attachment; filename=\"figures.txt\"\r\n" +
                "Content-Transfer-Encoding: base64\r\n" +
                "\r\n" +
                Convert.ToBase64String(Encoding.ASCII.GetBytes("1,2,3")) + "\r\n" +
                "--b1--\r\n";
            return new MemoryStream(Encoding.ASCII.GetBytes(text));
        }

        public static MemoryStream Msg()
        {
            var output = new MemoryStream();
            using (var email = new Email(new Sender("Alice@Example.com", "Alice"), "Quarterly report"))
            {
                email.Recipients.AddTo("bob@example.com", "Bob");
                email.Recipients.AddTo("carol@example.com", "Carol");
                email.Recipients.AddCc("dave@example.com", "Dave");
                email.BodyText = "Hello Bob";
                email.SentOn = new DateTime(2021, 6, 1, 10, 0, 0, DateTimeKind.Utc);
                email.Attachments.Add(new MemoryStream(Encoding.ASCII.GetBytes("1,2,3")), "figures.txt");
                // Save writes the MSG into output while the Email is still open.
                email.Save(output);
            }
            // Rewinds so the reader starts at the first byte, not at the end where Save left the
            // position.
            output.Position = 0;
            return output;
        }
    }
}
