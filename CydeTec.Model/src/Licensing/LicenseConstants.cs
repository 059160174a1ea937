/*
 * Holds the license format version as a string constant.
 */
using System.Security.Cryptography.X509Certificates;

namespace CydeTec.Model.Licensing
{
    public static class LicenseConstants
    {
        public const string LicenseVersion = "2.0";
    }
}
