namespace CydeTec.ConnectorsFramework
{
    /// <summary>
    /// The value type of a metadata field.
    /// </summary>
    public enum MetadataFieldType
    {
        NotInitialized = 0
    }
}
