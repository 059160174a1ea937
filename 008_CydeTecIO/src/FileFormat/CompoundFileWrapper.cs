using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using OpenMcdf;

namespace CydeTec.IO.FileFormat
{
    /// <summary>
    /// Wraps an OpenMcdf compound file to list its streams by path and open them.
    /// </summary>
    internal class CompoundFileWrapper : IDisposable
    {
        /// <summary>
        /// Caps storage nesting depth so that corrupt cyclic storage trees end with an exception.
        /// </summary>
        private const int RecursiveLimit = 100;
        private readonly CompoundFile _cfsRoot;

		public CompoundFileWrapper(string filePath)
        {            
            _cfsRoot = new CompoundFile(filePath);
        }

        public CompoundFileWrapper(Stream fileStream)
        {
            // The false argument leaves the passed stream open after this wrapper closes.
            _cfsRoot = new CompoundFile(fileStream, false);
        }

        /// <summary>
        /// Returns every stream path, e.g. "/WordDocument" at the root or "/ObjectPool/x/Ole" when
        /// nested.
        /// </summary>
        public List<string> RetrieveToc()
        {
            return RetrieveFileList(new List<string>(), _cfsRoot.RootStorage, 0);
        }

        private List<string> RetrieveFileList(List<string> currentPath, CFStorage cfs, int recursionCount)
        {
            var newEntries = new List<string>();

            var action = new VisitedEntryAction(target => {
                if (target.IsStream)
                {
                    string newEntry = string.Format("{0}/{1}", string.Join("/", currentPath), target.Name);
                    newEntries.Add(newEntry);
                    return;
                }

                if (recursionCount >= RecursiveLimit)
                {
                    throw new CFCorruptedFileException("Recursion limit reached for RetrieveFileList() call, file may be corrupt");
                }
                // currentPath is shared across recursion, so each Add must be matched by the
                // RemoveAt after the child call.
                currentPath.Add(target.Name);
                // The pre-increment also raises the count for later sibling storages in this
                // closure, so depth is counted per storage visited, not only per level.
                newEntries.AddRange(RetrieveFileList(currentPath, (CFStorage)target, ++recursionCount));
                currentPath.RemoveAt(currentPath.Count - 1);
            });

            cfs.VisitEntries(action, false);

            return newEntries;
        }

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                _cfsRoot.Close();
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

		/// <summary>
		/// Path segments are split on "/"; empty segments are dropped, so a leading slash is
		/// optional.
		/// </summary>
		public Stream OpenElementStream(string entryName)
		{
			var pathElements = entryName.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			CFStorage stgRoot = _cfsRoot.RootStorage;
			for (var i = 0; i < pathElements.Length - 1; i++)
			{
				stgRoot = stgRoot.GetStorage(pathElements[i]);
			}

			// Copies the whole stream into memory.
			return new MemoryStream(stgRoot.GetStream(pathElements.Last()).GetData());
		}
    }
}
