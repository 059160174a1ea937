using System;
using System.IO;
using System.Linq;
using Independentsoft.Pst;
using Xunit;

namespace ArchiveBurster.Tests
{
    /// <summary>
    /// A PST made by the tests' writer, read back through libpff and saved as EML and MSG.
    /// </summary>
    public class PstReadTests : IDisposable
    {
        private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pst");

        public void Dispose()
        {
            File.Delete(_path);
        }

        [Fact]
        public void FoldersAndMessagesWrittenAreReadAndSaved()
        {
            var writer = new PstWriter();
            var inbox = writer.AddFolder(PstWriter.IpmSubtreeId, "Inbox");
            var id = writer.AddMessage(inbox, "Quarterly report", new DateTime(2024, 3, 5, 8, 30, 0, DateTimeKind.Utc), "Figures attached.");
            writer.AddFolder(inbox, "Archive");
            writer.AddMessage(writer.AddFolder(PstWriter.IpmSubtreeId, "Contacts"), "Jane Doe", new DateTime(2024, 3, 6, 0, 0, 0, DateTimeKind.Utc), "", "IPM.Contact");
            writer.Save(_path);

            using (var pst = new PstFile(_path))
            {
                var folders = pst.MailboxRoot.GetFolders(true);
                Assert.Equal(new[] { "Inbox", "Archive", "Contacts" }, folders.Select(f => f.DisplayName));
                var item = folders[0].GetItems(0, 1000, true).Single();
                Assert.IsType<Message>(item);
                Assert.Equal(id, item.Id);
                Assert.Equal(new DateTime(2024, 3, 5, 8, 30, 0), item.MessageDeliveryTime);
                Assert.IsType<Contact>(folders[2].GetItems(0, 1000, true).Single());

                var message = item.GetMessageFile();
                var eml = new MemoryStream();
                message.ConvertToMimeMessage().Save(eml);
                eml.Position = 0;
                var mime = MimeKit.MimeMessage.Load(eml);
                Assert.Equal("Quarterly report", mime.Subject);
                Assert.Equal("Figures attached.", mime.TextBody.Trim());

                var msg = new MemoryStream();
                message.Save(msg);
                msg.Position = 0;
                using (var outlook = new MsgReader.Outlook.Storage.Message(msg))
                {
                    Assert.Equal("Quarterly report", outlook.Subject);
                    Assert.Equal("Figures attached.", outlook.BodyText.Trim());
                }
            }
        }
    }
}
