using System;
using System.Configuration;
using System.IO;
using System.Linq;
using CydeTec.EmailWrapper;

namespace CydeTec.Examples
{
    /// <summary>
    /// Opens each .eml or .msg file named on the command line with <see cref="EmailMessageWrapper"/>
    /// and prints its sender, recipients, subject, dates, body and attachment names. A .msg file is
    /// opened with the first id of the OutlookFileIds setting, any other file with the first id of
    /// MimeFileIds (App.config).
    /// </summary>
    public static class EmailWrapperExample
    {
        public static void Run(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: CydeTec.Examples.exe EmailWrapper <file.eml|file.msg> [...]");
                return;
            }

            foreach (var path in args)
            {
                var isMsg = string.Equals(Path.GetExtension(path), ".msg", StringComparison.OrdinalIgnoreCase);
                var fileTypeId = FirstId(isMsg ? "OutlookFileIds" : "MimeFileIds");

                using (var stream = File.OpenRead(path))
                using (var message = new EmailMessageWrapper(stream, fileTypeId))
                {
                    Console.WriteLine("File:          " + path);
                    Console.WriteLine("Sender:        " + message.Sender);
                    Console.WriteLine("To:            " + string.Join(", ", message.To));
                    Console.WriteLine("Cc:            " + string.Join(", ", message.Cc));
                    Console.WriteLine("Subject:       " + message.Subject);
                    Console.WriteLine("Sent:          " + message.DateSent?.ToString("u"));
                    Console.WriteLine("Received:      " + message.DateReceived?.ToString("u"));
                    Console.WriteLine("Attachments:   " + string.Join(", ", message.Attachments));
                    Console.WriteLine("Body:");
                    Console.WriteLine(message.Body);
                    Console.WriteLine();
                }
            }
        }

        private static int FirstId(string setting)
        {
            return int.Parse(ConfigurationManager.AppSettings[setting].Split(',').First());
        }
    }
}
