using System;
using System.IO;
using CydeTec.Core;

namespace ArchiveBurster.Core.Sdk
{
    public class FileNameGenerator : NodeNameGenerator, IFileNameGenerator
    {
        private readonly int _maxStringLength;

        public FileNameGenerator(int maxStringLength)
        {
            _maxStringLength = maxStringLength;
        }
        ///<summary>
        /// Generates a file name to help remove conflicts of exisiting file names 
        /// Unfortunately Outlook can send multiple emails with the same properties. So we calculate a token and store alongside the 
        /// file name generation
        ///</summary>
        ///<param name="location"></param>
        ///<param name="id"></param>
        ///<param name="creationDate"></param>
        ///<param name="subject"></param>
        ///<param name="extension"></param>
        public string Generate(string location, long id, DateTime creationDate, string subject, string extension)
        {
            // Filling in the subject here means CreateSafeMessageNodeName's own "No subject"
            // fallback only applies to an empty string.
            if (subject == null)
                subject = "No Subject";
            
            // The index grows until the path is free. The first candidate has no suffix, and later
            // ones get " (1)", " (2)", and so on.
            var index = 0;
            var possibleFilePath = string.Empty;
            
            while (true)
            {
                var formattedDate = FormatDateForFilename(creationDate);
                // Only the subject is cut to the limit. The date, hash, index and extension still
                // add to the full name length.
                var formattedSubject = (subject.Length <= _maxStringLength) ? subject : subject.Substring(0, _maxStringLength);
                var name = CreateSafeMessageNodeName(formattedDate, id.ToString(), index, formattedSubject, extension);
                possibleFilePath = Path.Combine(location, name);
                if (!Exists(possibleFilePath))
                    break;
                index++;
            }
            return possibleFilePath;
        }

        private string FormatDateForFilename(DateTime date)
        {
            Guard.NotNull(() => date, date);
            // The name carries only the day, for example 20240131, not the time.
            return date.ToString("yyyyMMdd");
        }

    }

    public interface IFileNameGenerator
    {
        string Generate(string location, long id, DateTime creationDate, string subject, string extension);
    }
}
