namespace CydeTec.Model.IO
{
    /// <summary>
    /// Chooses an import reader for a file path.
    /// </summary>
    public interface IImportReaderFactory
    {
        /// <summary>
        /// Provides an IImportReader for the file at the path specified
        /// </summary>
        /// <param name="importFile"></param>
        /// <returns></returns>
        IImportReader GetReaderForImportFile(string importFile);
    }
}
