/*
 * Certificate callback that accepts a server certificate with no policy errors, or with only chain
 * errors caused by an untrusted self-signed root.
 */
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace CydeTec.ConnectorsFramework
{
    public static class ServerCertificate
    {
        public static bool Validate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None)
                return true;
            // Any other error, or chain errors mixed with name or availability errors, fails at
            // once.
            if (sslPolicyErrors != SslPolicyErrors.RemoteCertificateChainErrors)
                return false;
            if (chain == null || chain.ChainStatus == null)
                return false;

            foreach (var status in chain.ChainStatus)
            {
                // A certificate whose subject equals its issuer may have an untrusted root. Each
                // status must otherwise be exactly NoError, since the flags are compared whole.
                if ((certificate.Subject == certificate.Issuer) && (status.Status == X509ChainStatusFlags.UntrustedRoot))
                {
                    continue;
                }

                if (status.Status != X509ChainStatusFlags.NoError)
                    return false;
            }

            return true;
        }
    }
}
