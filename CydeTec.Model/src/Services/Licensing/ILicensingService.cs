using CydeTec.Core.Permissions;
using CydeTec.Model.Licensing;
using System.IO;
using System.Security.Permissions;

namespace CydeTec.Model.Services.Licensing
{
    /// <summary>
    /// Defines the contract for a service which manages AN licensing.
    /// </summary>
    public interface ILicensingService
    {
        /// <summary>
        /// Identifies whether a license has been configured for analysis.
        /// </summary>
        bool HasAnalysisLicense { get; }

        /// <summary>
        /// Adds the provided license file to the system.
        /// </summary>
        /// <param name="licenseFile"></param>
        /// <param name="addedBy"></param>
        [ActiveNavAdminPermission(SecurityAction.Demand)]
        [SysAdminPermission(SecurityAction.Demand)]
        void AddLicense(Stream licenseFile, string addedBy);

        /// <summary>
        /// Provides a summary of the current installation's licensing status.
        /// </summary>
        /// <returns></returns>
        LicenseSummary GetLicenseSummary();

        /// <summary>
        /// Checks if the provided connector type can be used.
        /// </summary>
        /// <param name="connector"></param>
        /// <returns></returns>
        bool IsLicensed(Connector connector = Connector.FileSystemConnector, bool useCache = true);

        /// <summary>
        /// Checks if the provided feature pack can be used.
        /// </summary>
        /// <param name="featurePack"></param>
        /// <returns></returns>
        bool IsLicensed(FeaturePack featurePack = FeaturePack.DiscoveryCenter, bool useCache = true);

        /// <summary>
        /// Checks if the provided licensed feature is enabled.
        /// </summary>
        /// <param name="feature"></param>
        /// <returns></returns>
        bool IsLicensedFeature(Feature feature, bool useCache = true);

        /// <summary>
        /// Gets the usage data without using the cache
        /// </summary>
        /// <returns></returns>
        UsageData GetVolumeUnderManagementWithoutCache();
        
        /// <summary>
        /// Gets the current volume under management
        /// </summary>
        /// <returns></returns>
        UsageData GetVolumeUnderManagement();
    }
}
