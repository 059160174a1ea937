namespace CydeTec.ConnectorsFramework
{
    /// <summary>
    /// File helpers of a connector.
    /// </summary>
    public interface IFileUtils
    {
        void SaveAsFile(byte[] bytes, string filePath);
    }
}
