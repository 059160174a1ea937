/*
 * Checks that EmailMessageWrapper reads the same sender, recipients, subject, body, dates and
 * attachment from an EML (MIME) stream and from an Outlook MSG stream built by TestMessages. The
 * file type id picks the parser, and any other id is rejected. A theory covers how MIME sent and
 * received dates come from the Date and Received headers.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace CydeTec.EmailWrapper.Tests
{
    public class EmailMessageWrapperTests
    {
        private static readonly DateTime Sent = new DateTime(2021, 6, 1, 10, 0, 0, DateTimeKind.Utc);

        [Fact]
        public void ReadsAnEmlMessage()
        {
            using (var wrapper = new EmailMessageWrapper(TestMessages.Eml(), TestMessages.MimeFileId))
            {
                Assert.Equal("alice@example.com", wrapper.Sender);
                Assert.Equal(new[] { "bob@example.com", "carol@example.com" }, wrapper.To);
                Assert.Equal(new[] { "dave@example.com" }, wrapper.Cc);
                Assert.Equal("Quarterly report", wrapper.Subject);
                // The body keeps its trailing line break, so it is trimmed before comparing.
                Assert.Equal("Hello Bob", wrapper.Body.TrimEnd());
                Assert.Equal(Sent, wrapper.DateSent);
                Assert.Equal(new[] { "figures.txt" }, wrapper.Attachments);
                Assert.Equal("1,2,3", Encoding.ASCII.GetString(wrapper.AttachmentContents.Single()));
            }
        }

        [Fact]
        public void ReadsAnMsgMessage()
        {
            using (var wrapper = new EmailMessageWrapper(TestMessages.Msg(), TestMessages.OutlookFileId))
            {
                // The MSG sender keeps the letter case it was written with.
                Assert.Equal("Alice@Example.com", wrapper.Sender);
                Assert.Equal(new[] { "bob@example.com", "carol@example.com" }, wrapper.To);
                Assert.Equal(new[] { "dave@example.com" }, wrapper.Cc);
                Assert.Empty(wrapper.Bcc);
                Assert.Equal("Quarterly report", wrapper.Subject);
                Assert.Equal("Hello Bob", wrapper.Body.TrimEnd());
                // DateSent is converted to UTC before comparing, so the check holds whatever kind
                // the MSG reader returns.
                Assert.Equal(Sent, wrapper.DateSent.Value.ToUniversalTime());
                Assert.Equal(new[] { "figures.txt" }, wrapper.Attachments);
                Assert.Equal("1,2,3", Encoding.ASCII.GetString(wrapper.AttachmentContents.Single()));
            }
        }

        [Fact]
        public void RejectsAFileTypeIdThatIsNeitherMimeNorOutlook()
        {
            var ex = Assert.Throws<ArgumentException>(() => new EmailMessageWrapper(TestMessages.Eml(), 99));
            // The exception names the fileTypeId parameter.
            Assert.Equal("fileTypeId", ex.ParamName);
        }

        /// <summary>
        /// When Received is present, the received time comes from the date after its semicolon:
        /// 12:30 at +0200 is 10:30 UTC. With only Date, both times equal it, and with neither
        /// header both are null.
        /// </summary>
        [Theory]
        [InlineData("Date: Tue, 01 Jun 2021 10:00:00 +0000\r\n", "2021-06-01T10:00:00Z", "2021-06-01T10:00:00Z")]
        [InlineData("Received: from a.example.com by b.example.com; Tue, 01 Jun 2021 12:30:00 +0200\r\nDate: Tue, 01 Jun 2021 10:00:00 +0000\r\n", "2021-06-01T10:00:00Z", "2021-06-01T10:30:00Z")]
        [InlineData("", null, null)]
        public void MimeDatesFallBackFromReceivedToSentToNull(string headers, string sent, string received)
        {
            using (var wrapper = new EmailMessageWrapper(TestMessages.Eml(headers), TestMessages.MimeFileId))
            {
                // The format writes the clock time as stored, with Z as a literal and no
                // conversion, so these values must already be UTC.
                Assert.Equal(sent, wrapper.DateSent?.ToString("yyyy-MM-ddTHH:mm:ssZ"));
                Assert.Equal(received, wrapper.DateReceived?.ToString("yyyy-MM-ddTHH:mm:ssZ"));
            }
        }
    }
}
