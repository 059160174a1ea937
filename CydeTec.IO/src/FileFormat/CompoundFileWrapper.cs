/*
 * Wraps an OpenMcdf compound file so callers can list its streams as slash-separated paths and
 * copy a single stream out by path. It opens either from a file path or from a caller's stream,
 * and leaves that stream open on disposal. RetrieveToc walks the storages depth-first through
 * RetrieveFileList. All levels share one path list, which is pushed before each descent and popped
 * after it, so sibling entries get the right prefix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using OpenMcdf;

namespace CydeTec.IO.FileFormat
{
    internal class CompoundFileWrapper : IDisposable
    {
        /// <summary>
        /// Deepest storage nesting that RetrieveFileList will descend into before it treats the
        /// file as corrupt.
        /// </summary>
        private const int RecursiveLimit = 100;
        private readonly RootStorage _cfsRoot;

		public CompoundFileWrapper(string filePath)
        {            
            _cfsRoot = RootStorage.OpenRead(filePath);
        }

        public CompoundFileWrapper(Stream fileStream)
        {
            // LeaveOpen leaves the passed stream open after this wrapper closes.
            _cfsRoot = RootStorage.Open(fileStream, StorageModeFlags.LeaveOpen);
        }

        public List<string> RetrieveToc()
        {
            return RetrieveFileList(new List<string>(), _cfsRoot, 0);
        }

        private List<string> RetrieveFileList(List<string> currentPath, Storage cfs, int recursionCount)
        {
            var newEntries = new List<string>();

            foreach (var target in cfs.EnumerateEntries()) {
                if (target.Type == EntryType.Stream)
                {
                    // Streams at the root get a leading slash because the joined path is empty
                    // there, while nested streams do not: a root stream X gives /X, and stream X
                    // inside storage S gives S/X.
                    string newEntry = string.Format("{0}/{1}", string.Join("/", currentPath), target.Name);
                    newEntries.Add(newEntry);
                    continue;
                }

                // Any entry that is not a stream is treated as a storage; trying to descend when
                // the count has already reached 100 throws OpenMcdf's FileFormatException.
                if (recursionCount >= RecursiveLimit)
                {
                    throw new OpenMcdf.FileFormatException("Recursion limit reached for RetrieveFileList() call, file may be corrupt");
                }
                currentPath.Add(target.Name);
                newEntries.AddRange(RetrieveFileList(currentPath, cfs.OpenStorage(target.Name), recursionCount + 1));
                currentPath.RemoveAt(currentPath.Count - 1);
            }

            return newEntries;
        }

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                _cfsRoot.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~CompoundFileWrapper()
        {
            Dispose(false);
        }

		public Stream OpenElementStream(string entryName)
		{
			// Empty segments are dropped, so both the /X and S/X forms from RetrieveToc resolve.
			// Every segment except the last names a storage, and the last one names the stream
			// that is copied into a rewound MemoryStream.
			var pathElements = entryName.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			Storage stgRoot = _cfsRoot;
			for (var i = 0; i < pathElements.Length - 1; i++)
			{
				stgRoot = stgRoot.OpenStorage(pathElements[i]);
			}

			var data = new MemoryStream();
			using (var stream = stgRoot.OpenStream(pathElements.Last()))
			{
				stream.CopyTo(data);
			}
			data.Position = 0;
			return data;
		}
    }
}
