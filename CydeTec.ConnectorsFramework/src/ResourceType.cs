namespace CydeTec.ConnectorsFramework
{
    /// <summary>
    /// Kinds of resource; the numbers are the ones stored (files are 1).
    /// </summary>
    public enum ResourceType
    {
        File = 1,
        Folder,
        Server
    }
}
