/*
 * Classifies a stream by running each registered format check in turn, Office2003 first and then
 * OfficeXml. It returns the class of the first check that matches, or Unknown if none does.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CydeTec.IO.FileFormat
{
    public static class FileFormatSniffer
    {
        private static readonly IEnumerable<IFileFormatCheck> Checkers;

        static FileFormatSniffer()
        {
            Checkers = new List<IFileFormatCheck> {
                new Office2003FileFormatCheck(),
                new OfficeXmlFileFormatCheck()
            };            
        }

        public static FileFormatClass SniffFileFormat(Stream readStream)
        {
            foreach (var checker in Checkers)
            {
                try
                {
                    // Each check starts from byte 0. A disposed stream yields Unknown instead of
                    // an exception, and the stream must be seekable.
                    readStream.Seek(0, SeekOrigin.Begin);
                }
                catch (ObjectDisposedException) 
                {
                    return FileFormatClass.Unknown;
                }

                if (checker.IsFileFormat(readStream))
                {
                    return checker.FileFormatClass;
                }
            }
            return FileFormatClass.Unknown;
        }
    }
}
