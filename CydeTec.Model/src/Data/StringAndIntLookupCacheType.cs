/*
 * Kinds of string-and-int lookup cache; Invalid is zero, the default unset value.
 */
namespace CydeTec.Model.Data
{
    public enum StringAndIntLookupCacheType
    {
        Invalid = 0,
        CrtId = 1,
    }
}
