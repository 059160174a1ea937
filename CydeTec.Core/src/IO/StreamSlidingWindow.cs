using System.IO;
using System.Text;

namespace CydeTec.Core.IO
{
    /// <summary>
    /// Reads text through a window of three chunks; each call drops the leftmost chunk and appends
    /// one more, so consecutive windows overlap by two chunks and a match up to maxMatchSize
    /// characters cannot fall between windows.
    /// </summary>
    public class StreamSlidingWindow
    {
        /// <summary>
        /// Encapsulates a stream and implements a sliding window over the data.
        /// </summary>
        /// <remarks>
        /// Some caveats
        /// It should always be possible to construct a 0 to 2 length symbol in a window.
        /// If used to find symbols of this length, construct a stream sliding window with
        /// a max symbol length of 2.
        /// The window is constructed so that the position of the next match will always be in the middle of the returned window.
        /// If there is more than the max match size to the right of the window, at every iteration discard the left chunk
        /// and add another chunk to the right.
        /// Stop once.EOF and repeat until no more data.
        /// </remarks>
        /// <param name="stream">The stream the sliding window encapsulates.</param>
        /// <param name="fileId">The Oracle client library request file id to use when guessing the streams encoding.</param>
        /// <param name="fallbackEncoding">The encoding to use if it is rejected as an encoding id by Oracle or if a mapping isn't found.</param>
        /// <param name="maxMatchSize">The maximum size of any match with a preceding window, this parameter is used to size the window correctly.</param>
        public StreamSlidingWindow(Stream stream, int fileId, Encoding fallbackEncoding, int maxMatchSize)
        {
            // The encoding is chosen from the file id before sizing; the reader still honours a
            // byte order mark if one is present because detection is enabled.
            CoreInitialisation(fileId, fallbackEncoding, stream);

            // Sizes below 2 are raised so a chunk is never zero characters long, which would stop
            // the window from advancing.
            if (maxMatchSize < 2)
                maxMatchSize = 2;

            // Rounds the chunk up to half the match size. Example: maxMatchSize 5 gives chunk 3
            // and window 9; maxMatchSize 4 gives chunk 2 and window 6.
            _chunkSize = maxMatchSize % 2 == 0 ? maxMatchSize / 2 : (maxMatchSize + 1) / 2;
            _windowSize = _chunkSize * 3;
            _dataBuffer = new char[_chunkSize];
        }

        /// <summary>
        /// Encapsulates a stream and implements a sliding window over the data.
        /// This constructor allows specification of overlap and window size.
        /// </summary>
        /// <param name="stream">The stream that the sliding window wraps.</param>
        /// <param name="fileId">The Oracle client library request file id to use when guessing the streams encoding.</param>
        /// <param name="fallbackEncoding">The encoding to use if it is rejected as an encoding id by Oracle or if a mapping isn't found.</param>
        /// <param name="overlap">The size of the window overlap to account for. Needs to be at least as big as the largest string you wish to find.</param>
        /// <param name="windowSize">The window size. Thia is mod overlap and the value must be greater than overlap.</param>
        public StreamSlidingWindow(Stream stream, int fileId, Encoding fallbackEncoding, int overlap, int windowSize)
        {
            #region Guards
            
            // Encoding setup runs before the argument checks, so an invalid overlap or size still
            // wraps the stream in a reader first.
            CoreInitialisation(fileId, fallbackEncoding, stream);
            Guard.ArgumentNotGreaterThanZero(overlap, "overlap");
            Guard.ArgumentNotGreaterThanZero(windowSize, "windowSize");

            #endregion

            // The window advances by windowSize minus overlap, clamped to at least 1. Example:
            // windowSize 100 with overlap 20 gives chunk 80, so each window repeats the last 20
            // characters of the previous one.
            _chunkSize = windowSize - overlap > 1 ? windowSize - overlap : 1;
            _windowSize = windowSize;
            _dataBuffer = new char[_chunkSize];
        }

        /// <summary>
        /// Character offset of the first character of the current window within the decoded text,
        /// which lets match positions in a window be turned into stream positions.
        /// </summary>
        public long WindowBaseOffset => _windowBaseOffset;
        
        private readonly int _windowSize;
        private readonly int _chunkSize;
        private StreamReader _reader;
        private StringBuilder _builder;
        private bool _eof;
        private int _windowBaseOffset;
        private char[] _dataBuffer;

        /// <summary>
        /// Retrieves the next window of data from the underlying stream.
        /// An appropriate part of the window, that being at least 2 chars,
        /// should be scanned for matches immediately after calling this method.
        /// Once called and scanned for matches, you can call HasNext to find out if there
        /// are windows remaining.
        /// </summary>
        public string GetNextWindow()
        {
            // Once the end of the stream has been reached, every further call returns null rather
            // than the last window again.
            if (_eof)
            {
                return null;
            }

            // The first call starts from an empty builder and removes nothing; later calls drop
            // one chunk and advance the base offset by the same amount so both stay in step.
            if (_builder.Length > 0)
            {
                // remove left chunk
                _builder.Remove(0, _chunkSize);

                // track offset to actual start of window
                _windowBaseOffset += _chunkSize;
            }

            // Read in data
            while (_builder.Length < _windowSize && !_eof)
            {
                // While we have data and haven't reached the end of the window
                var diff = _windowSize - _builder.Length;

                // Never reads past the window size, so the builder holds at most _windowSize
                // characters after the loop.
                var toRead = diff < _chunkSize ? diff : _chunkSize;

                // A short read marks end of file immediately, so the window that contains the last
                // characters is returned once and the following call returns null.
                var chars = _reader.Read(_dataBuffer, 0, toRead);

                // We're at EOF only if we reached the end of the stream while reading, or have read all the chars
                _eof = chars < toRead || _reader.EndOfStream;

                _builder.Append(_dataBuffer, 0, chars);
            }

            return _builder.ToString();
        }

        /// <summary>
        /// True while unread data may remain; it turns false after the call that returns the final
        /// window, not after a call that would return null.
        /// </summary>
        public bool HasNext()
        {
            return !_eof;
        }

        /// <summary>
        /// Internal constructor logic used by two constructors.
        /// </summary>
        /// <param name="fileId">The file id to used when guessing the encoding.</param>
        /// <param name="fallbackEncoding">The fall back encoding to use if one isn't guessed.</param>
        /// <param name="stream">The stream to read.</param>
        private void CoreInitialisation(int fileId, Encoding fallbackEncoding, Stream stream)
        {
            var encoding = EncodingHelper.MapOracleFileIdToEncoding(fileId, fallbackEncoding);
            _reader = new StreamReader(stream, encoding, true);
            _builder = new StringBuilder();
        }
    }
}
