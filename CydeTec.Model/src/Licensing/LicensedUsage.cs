using CydeTec.Core;

namespace CydeTec.Model.Licensing
{
    /// <summary>
    ///     Tracks the licensed usage type, and amount of data or objects that will be analyzed.
    /// </summary>
    public class LicensedUsage
    {
        /// <summary>
        ///     Intializes a new instance of the <see cref="LicensedUsage" /> class.
        /// </summary>
        /// <param name="licensedUsageType">Used or Unlimited(policy based).</param>
        /// <param name="maxBytes">Volume, size in bytes.</param>
        public LicensedUsage(LicensedUsageType licensedUsageType, long maxBytes)
        {
            // The usage type must be non-zero; the cast-to-int check rejects any value of 0 or
            // less.
            licensedUsageType.ArgumentNull(nameof(licensedUsageType));
            ((int) licensedUsageType).ArgumentNotGreaterThanZero(nameof(licensedUsageType));
            maxBytes.ArgumentNull(nameof(maxBytes));

            LicensedUsageType = licensedUsageType;
            MaxBytes = maxBytes;
        }

        /// <summary>
        ///     The licensed usage type.
        /// </summary>
        public LicensedUsageType LicensedUsageType { get; private set; }

        /// <summary>
        ///     Size in bytes.
        /// </summary>
        public long MaxBytes { get; private set; }
    }
}
