namespace CydeTec.ConnectorsFramework.Utilities
{
    /// <summary>
    /// A <see cref="ResourceType"/> as the <see cref="IResourceType"/> a path helper returns.
    /// </summary>
    public class ResourceTypeInfo : IResourceType
    {
        public ResourceTypeInfo(ResourceType type)
        {
            Type = type;
        }

        public ResourceType Type { get; private set; }

        public int TypeId
        {
            get { return (int)Type; }
        }

        public override string ToString()
        {
            return Type.ToString();
        }
    }
}
