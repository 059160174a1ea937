namespace CydeTec.ConnectorsFramework
{
    /// <summary>
    /// A property of a metadata field.
    /// </summary>
    public interface IFieldProperty
    {
    }
}
