/*
 * Wraps another stream as a read-only stream: every write, seek, flush, length and position member
 * throws, and Read passes bytes straight through unless a subclass overrides it. The file-path
 * constructor opens the file itself and so always owns it, while the other constructor leaves
 * ownership to the caller's flag. Dispose closes the wrapped stream only when it is owned.
 */
#region
using System.IO;
using CydeTec.Core;
#endregion

namespace CydeTec.IO.FilteredStreams
{
    public abstract class FilteredStream : Stream
    {
        #region Members
        protected Stream UnfilteredStream;
        /// <summary>
        /// When true, Dispose closes and disposes UnfilteredStream; when false, the caller must
        /// close it.
        /// </summary>
        protected bool IsResponsibleForStream;
        #endregion

        protected FilteredStream(string filePath)
        {
            UnfilteredStream = File.OpenRead(filePath);
            IsResponsibleForStream = true;
        }

        protected FilteredStream(Stream unfilteredStream, bool isResponsibleForStream)
        {
            UnfilteredStream = unfilteredStream;
            IsResponsibleForStream = isResponsibleForStream;
        }

        #region Unsupported Stream methods (read-only)
        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new ANException("Filtered streams cannot support seek.");
        }

        public override void Flush()
        {
            throw new ANException("Filtered streams are for read only.");
        }

        public override void SetLength(long value)
        {
            throw new ANException("Filtered streams are for read only.");
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new ANException("Filtered streams are for read only.");
        }

        public override bool CanRead
        {
            get { return UnfilteredStream.CanRead; }
        }

        public override bool CanSeek
        {
            // False to match Seek, which always throws.
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return false; }
        }
        #endregion

        #region Pass-Through Functionality
        /// <summary>
        /// Subclasses override this to emit filtered content instead of the raw bytes.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            return UnfilteredStream.Read(buffer, offset, count);
        }


        /// <summary>
        /// Length and Position both throw, so callers must read until Read returns 0 rather than
        /// size a buffer from Length.
        /// </summary>
        public override long Length
        {
            get { throw new ANException("Filtered streams are for read only."); }
        }

        public override long Position
        {
            get { throw new ANException("Filtered streams are for read only."); }
            set { throw new ANException("Filtered streams are for read only."); }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (IsResponsibleForStream)
            {
                UnfilteredStream.Close();
                UnfilteredStream.Dispose();
            }

            base.Dispose(disposing);
        }

        ~FilteredStream()
        {
            Dispose(false);
        }
    }
}
