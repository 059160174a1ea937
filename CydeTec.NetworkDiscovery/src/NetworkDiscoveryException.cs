using System;

namespace CydeTec.NetworkDiscovery
{
    /// <summary>
    /// A failure whose message is meant for the user, such as an unreadable server list.
    /// </summary>
    public class NetworkDiscoveryException : Exception
    {
        public NetworkDiscoveryException(string message)
            : base(message)
        {
        }

        public NetworkDiscoveryException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
