using System.IO;
using CydeTec.Core;
using CydeTec.Model.IO;

namespace CydeTec.IO.Import
{
    /// <summary>
    /// Default factory class for retrieving an import reader for the file type specified in the input file name.
    /// Currently we only support CSV and XLSX file import formats
    /// </summary>
    public class ImportReaderFactory : IImportReaderFactory
    {
        /// <summary>
        /// Returns the appropriate readers for processing settings import files (currently CSV and XLSX)
        /// only.
        /// </summary>
        public IImportReader GetReaderForImportFile(string importFile)
        {
            var fileInfo = new FileInfo(importFile);
            // The extension match ignores case, so a file ending in ".CSV" is read as well.
            switch (fileInfo.Extension.ToLowerInvariant())
            {
                case ".csv":
                    // Both readers are given true, so the first row is always treated as headers.
                    return new ANCsvReader(importFile, true);
                case ".xlsx":
                    return new XlsxImportReader(importFile, true);
                default:
                    throw new ANException(string.Format("Un-Supported import format : {0}", fileInfo.Extension));
            }
        }
    }
}
