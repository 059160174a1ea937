namespace CydeTec.ConnectorsFramework
{
    /// <summary>
    /// The kind of a resource; <see cref="TypeId"/> is the number stored for it.
    /// </summary>
    public interface IResourceType
    {
        int TypeId { get; }
    }
}
