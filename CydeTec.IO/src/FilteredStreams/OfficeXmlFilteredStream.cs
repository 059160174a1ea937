/*
 * Presents a zip-packaged Office document as one readable stream made of the decompressed contents
 * of its document parts, in archive order. Entries under word/, xl/, ppt/ or visio/ are included,
 * and any entry whose name contains _rels is skipped. Read pulls from the current entry through a
 * forward-only ZipInputStream and moves to the next matching entry whenever the current one runs
 * dry. Meanwhile, CheckReadPosition counts passes that make no progress. Once no matching entry
 * remains, or the next entry header cannot be read, every later Read returns 0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using NLog;

namespace CydeTec.IO.FilteredStreams
{
    internal class OfficeXmlFilteredStream : FilteredStream
    {
        private const int MaxIdenticalOffsetReads = 1000;
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        private readonly ZipInputStream _zipFileStream;
        private readonly string[] _requiredContentFolders = { "word/", "xl/", "ppt/", "visio/" };
        private readonly string[] _excludedFolders = { "_rels" };
        private ZipEntry _currentEntry;
        private bool _noMoreEntries;
        private int _identicalStreamPositionCount;
        private long _lastStreamPosition = -1;
        private long _lastSize = -1;

        public OfficeXmlFilteredStream(string filePath) : base(filePath)
        {
            // The zip reader closes the underlying stream on disposal only when this instance is
            // responsible for that stream.
            _zipFileStream = new ZipInputStream(UnfilteredStream) { IsStreamOwner = IsResponsibleForStream };
        }

        public OfficeXmlFilteredStream(Stream unfilteredStream, bool isResponsibleForStream) : base(unfilteredStream, isResponsibleForStream)
        {
            // Rewinding requires a seekable stream and lets a stream that a format check has
            // already read be unpacked from the start.
            unfilteredStream.Seek(0, SeekOrigin.Begin);
            _zipFileStream = new ZipInputStream(unfilteredStream) { IsStreamOwner = isResponsibleForStream };
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (_noMoreEntries)
                return 0;

            if (_currentEntry == null)
                _currentEntry = GetNextContentEntry();

            if (_currentEntry == null)
            {
                _noMoreEntries = true;
                return 0;
            }

            // Example: with count 4096 and 1000 bytes left in the current entry, the first pass
            // reads 1000. The next pass reads 0 and moves to the following entry. A third pass
            // then reads up to the remaining 3096 bytes from it.
            var tempBuffer = new byte[count];
            var filteredBuffer = new List<byte>(count);
            var sizeRequired = count;

            do
            {
                // The original count is passed rather than sizeRequired, so a repeat is detected
                // when both the zip position and the request size stay unchanged between passes.
                CheckReadPosition(count);

                var readLength = _zipFileStream.Read(tempBuffer, 0, sizeRequired);
                filteredBuffer.AddRange(tempBuffer.Take(readLength));

                // Decompressed output counts as progress even when the base stream has not moved.
                if (readLength > 0)
                    _identicalStreamPositionCount = 0;

                sizeRequired = sizeRequired - readLength;

                // A zero-byte read while space is still wanted means the current entry is
                // exhausted.
                if (sizeRequired > 0 && readLength == 0)
                    _currentEntry = GetNextContentEntry();

                if (_currentEntry == null)
                {
                    _noMoreEntries = true;
                    break;
                }
            } while (sizeRequired > 0);

            filteredBuffer.CopyTo(buffer, offset);

            return filteredBuffer.Count;
        }

        /// <summary>
        /// Throws an ApplicationException naming the entry after more than MaxIdenticalOffsetReads
        /// consecutive passes at the same zip position with the same request size.
        /// </summary>
        private void CheckReadPosition(long sizeRequested)
        {
            if (_zipFileStream.Position == _lastStreamPosition && sizeRequested == _lastSize)
                ++_identicalStreamPositionCount;
            else
                _identicalStreamPositionCount = 0;

            if (_identicalStreamPositionCount > MaxIdenticalOffsetReads)
            {
                throw new ApplicationException("Infinite loop detected in expansion of " + _currentEntry.Name);
            }

            _lastStreamPosition = _zipFileStream.Position;
            _lastSize = sizeRequested;
        }

        /// <summary>
        /// Advances the zip reader to the next file entry inside a content folder, logging and
        /// skipping the others. For example, word/document.xml is returned, while
        /// word/_rels/document.xml.rels and docProps/core.xml are passed over. A null result means
        /// the archive is finished or its entries could not be read.
        /// </summary>
        public ZipEntry GetNextContentEntry()
        {
            ZipEntry result;

            try
            {
                ZipEntry nextEntry;
                result = null;
                while ((nextEntry = _zipFileStream.GetNextEntry()) != null)
                {
                    if (!nextEntry.IsDirectory && !nextEntry.IsFile)
                        Log.Debug("Unsupported entry in zip file: {0}", nextEntry.Name);
                    else if (!nextEntry.IsFile)
                        Log.Debug("Skipping non file entry in zip file: {0}", nextEntry.Name);
                    else if (_requiredContentFolders.Any(n => nextEntry.Name.StartsWith(n)) &&
                             !_excludedFolders.Any(n => nextEntry.Name.Contains(n)))
                    {
                        result = nextEntry;
                        break;                        
                    }
                }
            }
            catch (ZipException e)
            {
                Log.Warn(string.Format("Failed to process archive, details: {0}", e.Message), e);
                result = null;
            }
            catch (NotSupportedException)
            {
                Log.Warn("Failed to process archive. Comression method is not supported.");
                result = null;
            }
            
            return result;
        }

        /// <summary>
        /// Closes the zip reader before the base class disposes; the base call sits in finally so
        /// it still runs if Close throws.
        /// </summary>
        protected new void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    _zipFileStream.Close();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
