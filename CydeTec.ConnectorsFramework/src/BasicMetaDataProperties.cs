/*
 * Names the basic metadata properties a connector can map; zero means the property is not set.
 */
namespace CydeTec.ConnectorsFramework
{
    public enum BasicMetaDataProperties
    {
        NotInitialized = 0,
        CreatedDate = 1,
        LastModifiedDate = 2
    }
}
