/*
 * Pairs a server location with a flag telling whether share discovery on that server succeeded.
 */
namespace CydeTec.NetworkDiscovery.Model
{
    public class ShareDiscoveryDto
    {
        public NetworkLocation ServerLocation { get; set; }

        public bool DiscoverySuccessful { get; set; }

        public ShareDiscoveryDto(NetworkLocation serverLocation, bool successful)
        {
            ServerLocation = serverLocation;
            DiscoverySuccessful = successful;
        }
    }
}
