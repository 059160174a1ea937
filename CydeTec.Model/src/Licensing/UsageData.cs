using CydeTec.Core;
using CydeTec.Core.StringUtils;
using CydeTec.Model.Dashboard;

namespace CydeTec.Model.Licensing
{
    /// <summary>
    /// Supplies data-volume figures to both dashboard meters and reports.
    /// </summary>
    public class UsageData : IDashboardMeterData, IDashboardReportData
    {
        public UsageData(long usedVolumeBytes, long licensedVolumeBytes, bool isLicenseUnlimited)
        {
            // Only a metered licence needs a positive limit. This keeps PercentageOfMax from
            // dividing by zero.
            if (!isLicenseUnlimited)
            {
                licensedVolumeBytes.ArgumentNotGreaterThanZero(nameof(licensedVolumeBytes));
            }

            UsedVolumeBytes = usedVolumeBytes;
            LicensedVolumeBytes = licensedVolumeBytes;
            IsLicenseUnlimited = isLicenseUnlimited;
        }

        /// <summary>
        ///     The Used Volume in bytes
        /// </summary>
        public long UsedVolumeBytes { get; private set; }

        /// <summary>
        ///     The max Licensed Volume in bytes
        /// </summary>
        public long LicensedVolumeBytes { get; private set; }

        /// <summary>
        ///     Does license allow for unlimited data usage
        /// </summary>
        public bool IsLicenseUnlimited { get; private set; }

        public string Title => "Volume Under Management";

        public string XAxisLabel
        {
            get
            {
                // An unlimited licence has no limit to show, so only the used volume is printed.
                if (IsLicenseUnlimited)
                {
                    return string.Format(new ByteFormatter(), "{0:auto}", UsedVolumeBytes);
                }

                return string.Format(new ByteFormatter(),
                                     "{0:0.#}% ({1:auto} of {2:auto} limit) is under management.",
                                     PercentageOfMax, UsedVolumeBytes, LicensedVolumeBytes);
            }
        }

        public long MaxValue => LicensedVolumeBytes;

        /// <summary>
        /// The meter always starts at zero.
        /// </summary>
        public long MinValue => 0;

        public long CurrentValue => UsedVolumeBytes;

        /// <summary>
        ///     The percentage of used volume in bytes to the max Licensed Volume in bytes
        /// </summary>
        public decimal PercentageOfMax
        {
            get
            {
                // Example: 250 bytes used of 1000 licensed gives 25, which XAxisLabel shows as
                // "25%". Usage above the limit gives values over 100.
                return IsLicenseUnlimited ? decimal.Zero : UsedVolumeBytes * 100m / LicensedVolumeBytes;
            }
        }
    }
}
