namespace CydeTec.ConnectorsFramework
{
    /// <summary>
    /// Statistics gathered for a resource.
    /// </summary>
    public interface IResourceStatistics
    {
    }
}
