/*
 * Lists the kinds of lookup cache; Invalid is zero, so an unset value reads as Invalid.
 */
namespace CydeTec.Model.Data
{
    public enum LookupCacheType
    {
        Invalid = 0,
        Extension = 1,
        UriProtocol = 2,
        UriDomain = 3,
        UriServer = 4,
        UriPath = 5,
        ContainerId = 6,
    }
}
