using System.Collections.Generic;
using System.IO;
using System.Linq;
using CydeTec.IO.FileFormat;

namespace CydeTec.IO.FilteredStreams
{
    /// <summary>
    /// Represents a filter on a <see href="http://en.wikipedia.org/wiki/Compound_File_Binary_Format">Compound File Binary Format.</see>
    /// </summary>
    /// <remarks>
    /// MS Office 2003 documents are examples of Compound File Binary Format implementations.
    /// </remarks>
    internal class Office2003FilteredStream : FilteredStream
    {
        #region Fields
        private readonly CompoundFileWrapper _compoundFile;
        private Stream _currentElement;
        private bool _noMoreEntries;
        private readonly List<string> _relevantCompoundFileElements = new List<string>();
        private int _currentElementIndex = -1;
        #endregion

        public Office2003FilteredStream(string filePath) : base(filePath)
        {
            _compoundFile = new CompoundFileWrapper(UnfilteredStream);
            FilterTableOfContents();
        }

        public Office2003FilteredStream(Stream unfilteredStream, bool isResponsibleForStream) : base(unfilteredStream, isResponsibleForStream)
        {
            _compoundFile = new CompoundFileWrapper(unfilteredStream);
            FilterTableOfContents();
        }

        /// <summary>
        /// In addition to the list of contents in the COM, Office 2003 documents contain some extra information which we don't want
        /// to be included in our fingerprint. This method will filter out the elements whose content we do not wish to read.
        /// </summary>
        private void FilterTableOfContents()
        {
            var filteredPatternList = new List<string>
            {
                "MsoDataStore",
                "/\u0005SummaryInformation",
                "/\u0005DocumentSummaryInformation"
            };

            // Every entry in the table of contents; the filter below keeps the ones that are not
            // discarded.
            var tableOfContents = _compoundFile.RetrieveToc();
            // Matching is by prefix and case-sensitive, so every entry under the data store, and
            // both property-set streams, are left out of the fingerprint.
            foreach (var item in tableOfContents
                .Where(item => !filteredPatternList.Any(filteredPattern => item.StartsWith(filteredPattern))))
            {
                _relevantCompoundFileElements.Add(item);
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (_noMoreEntries)
            {
                return 0;
            }

            if (_currentElement == null)  //The first time we call
            {
                _currentElement = GetNextContentEntry();
            }

            if (_currentElement == null)  //If that was the only stream left, we return 0 and do nothing else.
            {
                _noMoreEntries = true;
                return 0;
            }

            // Whenever a while loop is in the method (especially in combination with ref variables), I don't know how to pass unit tests.
            //  I really don't like creating a new buffer in here like that, but it seems to be what does the trick.
            var newBuffer = new byte[count];

            var resultBytes = new List<byte>(count);
            var numberOfBytesToTake = count;

            do
            {
                // The scratch buffer is reused for each element; only the bytes actually read are
                // kept.
                var numberOfBytesRead = _currentElement.Read(newBuffer, 0, numberOfBytesToTake);
                resultBytes.AddRange(newBuffer.Take(numberOfBytesRead));
                numberOfBytesToTake = numberOfBytesToTake - numberOfBytesRead;

                if (numberOfBytesToTake > 0 && numberOfBytesRead == 0)  //If the stream has returned some text, we read as much as we could from it before getting the next one.
                {
                    _currentElement = GetNextContentEntry();
                }

                if (_currentElement == null)  
                {
                    _noMoreEntries = true;
                    break;
                }

            } while (numberOfBytesToTake > 0);

            resultBytes.CopyTo(buffer, offset);

            return resultBytes.Count;
        }

        /// <summary>
        /// Retrieves the stream for the next element of the filtered office document being iterrogated.
        /// </summary>
        public Stream GetNextContentEntry()
        {
            if (_currentElementIndex == _relevantCompoundFileElements.Count - 1)
            {
                return null;
            }

            var compoundFileString = _relevantCompoundFileElements[++_currentElementIndex];
            // Entries are opened one at a time and in table order, so the order of the table of
            // contents fixes the order of the fingerprint bytes.
            return _compoundFile.OpenElementStream(compoundFileString);
        }
    }
}
