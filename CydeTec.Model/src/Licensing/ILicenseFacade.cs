using System.Collections.Generic;

namespace CydeTec.Model.Licensing
{
    /// <summary>
    /// Validates license files and summarises what they grant.
    /// </summary>
    public interface ILicenseFacade
    {
        /// <summary>
        /// Returns <c>true</c> if the file has been validated, otherwise <c>false</c>.
        /// </summary>
        /// <param name="license">License file</param>
        /// <param name="errorMessage">In case of validation error, the error message</param>
        /// <returns>Learance status</returns>
        bool VerifyLicense(LicenseFile license, out string errorMessage);

        /// <summary>
        /// Gets the License Summary View View based on the passed file
        /// </summary>
        /// <param name="licenseFile"></param>
        /// <returns></returns>
        LicenseSummary GetLicenseSummaryView(LicenseFile licenseFile);

        /// <summary>
        /// Gets the License Summary based licenses provided 
        /// </summary>
        /// <param name="licenseFiles"></param>
        /// <returns></returns>
        LicenseSummary GetLicenseSummary(IEnumerable<LicenseFile> licenseFiles);
    }
}
