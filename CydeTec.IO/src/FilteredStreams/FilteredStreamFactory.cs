using System.IO;
using CydeTec.Core;
using CydeTec.IO.FileFormat;

namespace CydeTec.IO.FilteredStreams
{
    public class FilteredStreamFactory
    {
        /// <summary>
        /// Creates an appropriate FilteredStream based on the FileFormatClass.
        /// </summary>
        /// <param name="filePath">Path to filestream being filtered</param>
        /// <param name="fileFormatClass">Based on file format detector</param>
        /// /// <param name="fileTypeId">An ID for the Filetype being created - primarily for "Email" filetypes.</param>
        /// <returns>Concrete FilteredStream that inherits off of Stream</returns>
		public static FilteredStream CreateFilteredStream(string filePath, FileFormatClass fileFormatClass, int fileTypeId = -1)
	    {
			// Declared outside the try so the catch can close it if building the filtered stream
			// fails after the file was opened.
			FileStream openedFileStream = null;

		    try
		    {
			    openedFileStream = File.OpenRead(filePath);
			    // Ownership passes to the filtered stream, which closes the file when it is
			    // disposed.
			    return CreateFilteredStream(openedFileStream, fileFormatClass, true, fileTypeId);
		    }
		    catch
		    {
			    if (openedFileStream != null)
			    {
				    openedFileStream.Close();
				    openedFileStream.Dispose();
			    }
		    
				throw;
			}
	    }

	    /// <summary>
        /// Creates an appropriate FilteredStream based on the FileFormatClass.
        /// </summary>
        /// <param name="fileStream"></param>
        /// <param name="fileFormatClass">Based on file format detector</param>
        /// <returns>Concrete FilteredStream that inherits off of Stream</returns>
        public static FilteredStream CreateFilteredStream(Stream fileStream, FileFormatClass fileFormatClass)
        {
            // The caller keeps ownership of the stream; disposing the filtered stream leaves it
            // open.
            return CreateFilteredStream(fileStream, fileFormatClass, false);
        }

		/// <summary>
		/// Creates an appropriate FilteredStream based on the FileFormatClass.
		/// </summary>
		/// <param name="fileStream">Filestream containing file data</param>
		/// <param name="fileFormatClass">Based on file format detector class</param>
		/// <param name="takeStreamOwnership">Indicator used to retain or relieve filetype stream ownship for streams that are not attached to a file.</param>
		/// <param name="fileTypeId">An ID for the Filetype being created - primarily for "Email" filetypes.</param>
		/// <returns>Concrete FilteredStream that inherits off of Stream</returns>
		public static FilteredStream CreateFilteredStream(Stream fileStream, FileFormatClass fileFormatClass,
            bool takeStreamOwnership, int fileTypeId = -1)
        {
            switch (fileFormatClass)
            {
                case FileFormatClass.Office2003:
                    return new Office2003FilteredStream(fileStream, takeStreamOwnership);
                case FileFormatClass.OfficeXml:
                    return new OfficeXmlFilteredStream(fileStream, takeStreamOwnership);
                case FileFormatClass.Email:
                    return new EmailFilteredStream(fileStream, takeStreamOwnership, fileTypeId);
            }

            // Any other format class has no filter and throws, including the email case being
            // handled only through this switch.
            throw new ANException(string.Format("No filtered stream implementation for format class {0}", fileFormatClass));
        }
    }
}
