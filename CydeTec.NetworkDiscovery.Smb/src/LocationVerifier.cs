/*
 * Implements the verifier by calling NetShare.ValidateAccess and turning any exception into false.
 */
namespace CydeTec.NetworkDiscovery.Smb
{
    using System;
    using System.Net;

    public class LocationVerifier : ILocationVerifier
    {
        public bool VerifyAccess(Uri location, NetworkCredential credential)
        {
            try
            {
                NetShare.ValidateAccess(location, credential);
                return true;
            }
            catch (Exception)
            {
                // Every kind of exception yields false, so callers cannot tell a missing path from
                // a denied one.
                return false;
            }
        }
    }
}
