using System.Collections.Generic;
using CydeTec.Model.Licensing;

namespace CydeTec.Model.Data.Licensing
{
    /// <summary>
    /// Expired licenses are left out unless includeExpired is true.
    /// </summary>
    public interface ILicensingRepository
    {
        /// <summary>
        /// Retrieves a list of license files
        /// </summary>
        /// <param name="includeExpired"></param>
        /// <returns></returns>
        IEnumerable<LicenseFile> GetLicenses(bool includeExpired = false);

        /// <summary>
        /// Save a new license file
        /// </summary>
        /// <param name="license"></param>
        void AddLicense(LicenseFile license);

        /// <summary>
        /// Gets the total amount of volume used in bytes
        /// </summary>
        /// <returns></returns>
        long GetTotalVolumeUsedInBytes();
    }
}
