/*
 * Declares a check of whether a credential can reach a location.
 */
namespace CydeTec.NetworkDiscovery.Smb
{
    using System;
    using System.Net;

    public interface ILocationVerifier
    {
        bool VerifyAccess(Uri location, NetworkCredential credential);
    }
}
