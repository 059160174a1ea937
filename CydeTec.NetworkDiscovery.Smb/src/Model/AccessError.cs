/*
 * Names error outcomes of an access check, with zero meaning unset.
 */
namespace CydeTec.NetworkDiscovery.Smb.Model
{
    public enum AccessError
    {
        Uninitialized = 0,
        NotFound = 53,
        AccessDenied = 5
    }
}
