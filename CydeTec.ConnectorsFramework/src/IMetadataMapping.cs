namespace CydeTec.ConnectorsFramework
{
    /// <summary>
    /// A value mapped to a metadata field.
    /// </summary>
    public interface IMetadataMapping
    {
        IMetadataField Field { get; }

        string Value { get; }
    }
}
