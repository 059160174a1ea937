using System;
using System.Collections.Generic;
using System.Linq;
using CydeTec.Core;

namespace CydeTec.Model.Licensing
{
    /// <summary>
    ///     The license summary contains detailed information about limitations, and expiry.
    /// </summary>
    public class LicenseSummary
    {
        /// <summary>
        /// Cached on the first read of UtcExpiry. Changing Expiry after that read does not update
        /// UtcExpiry.
        /// </summary>
        private DateTime? _utcExpiry;

        /// <summary>
        ///     Specifies the core product.
        /// </summary>
        public FeaturePack CoreProduct { get; set; }

        /// <summary>
        ///     The Licensee.
        /// </summary>
        public Licensee Licensee { get; set; }

        /// <summary>
        ///     Specifies the product family.
        /// </summary>
        public string Solution { get; set; }

        /// <summary>
        ///     The Feature Packs the license is for.
        /// </summary>
        public IEnumerable<FeaturePackDetail> FeaturePacks { get; set; }

        /// <summary>
        ///     The connector licensed.
        /// </summary>
        public Connector Connectors { get; set; }

        /// <summary>
        ///     The licensed features.
        /// </summary>
        public IEnumerable<Feature> Features { get; set; }

        /// <summary>
        ///     Specifies if the license key is perpetual or has an expiration date.
        /// </summary>
        public bool IsPerpetual { get; set; }

        /// <summary>
        ///     The date that the license expires.
        /// </summary>
        /// <remarks> This value is the exact same value as <seealso cref="UtcExpiry" /> except that it's in Local time</remarks>
        public DateTime Expiry { get; set; }

        /// <summary>
        ///     The date the license will expire, in UTC format.
        ///     This value is exactly the same as  <seealso cref="Expiry" /> and greater by the number of hours difference between
        ///     timezones.
        /// </summary>
        /// <remarks>
        ///     If <seealso cref="IsPerpetual" /> is set to true, this value will return <see cref="DateTime.MinValue" />
        /// </remarks>
        public DateTime UtcExpiry
        {
            get
            {
                // Perpetual licences report DateTime.MinValue so expiry comparisons are skipped
                // rather than computed.
                if (IsPerpetual)
                {
                    return DateTime.MinValue;
                }

                if (!_utcExpiry.HasValue)
                {
                    // Expiry is treated as local time and converted to UTC.
                    _utcExpiry = TimeZoneInfo.ConvertTimeToUtc(Expiry, TimeZoneInfo.Local);
                }
                return _utcExpiry.Value;
            }
        }

        /// <summary>
        ///     Specifies that the licensed is for unmetered license.
        /// </summary>
        public bool IsUnlimited { get; set; }

        /// <summary>
        ///     The way in which the license is limited.
        /// </summary>
        public LicensedUsage LicensedUsage { get; set; }

        /// <summary>
        ///     The license schema version number.
        /// </summary>
        public string LicenseVersion { get; set; }

        /// <summary>
        ///     The date the license was issued.
        /// </summary>
        public DateTime IssueDate { get; set; }

        /// <summary>
        ///     Returns the unique machine key that the license is tied to.
        /// </summary>
        public string MachineKey { get; set; }

        /// <summary>
        ///     Calculates the expiration date.
        /// </summary>
        /// <param name="licenseDays">The number of days to add to today's date</param>
        /// <returns>
        ///     DateTime object
        /// </returns>
        /// <example>
        ///     <code>LicenseSummary licenseSummary = new LicenseSummary();licenseSummary.Expiry = LicenseSummary.CalculateExpiryDate(30);</code>
        /// </example>
        public static DateTime CalculateExpiryDate(int licenseDays)
        {
            var newDate = SystemTime.Now.AddDays(licenseDays);
            // Same rule as the builder: the day count is added to the current time and the result
            // is rounded to 23:59:00 that day.
            return new DateTime(newDate.Year, newDate.Month, newDate.Day, 23, 59, 00);
        }

        /// <summary>
        ///     Returns false if the license does not have the specified installer or it has expired.
        ///     If the license <see cref="IsPerpetual" /> property is true, expiration is not checked
        /// </summary>
        /// <param name="featurePack">The <see cref="FeaturePack" /> to check for.</param>
        /// <returns>True if the specified installer is licensed and has not expired. False if otherwise.</returns>
        public bool IsLicensed(FeaturePack featurePack = FeaturePack.DiscoveryCenter)
        {
            // The pack must be a non-zero value. Expiry is compared in UTC, and a licence counts
            // as valid up to and including the expiry instant.
            featurePack.ArgumentNull(nameof(featurePack));
            ((int) featurePack).ArgumentNotGreaterThanZero(nameof(featurePack));

            return FeaturePacks.Any(feature => feature.FeaturePack == featurePack) &&
                   (IsPerpetual || UtcExpiry >= DateTime.UtcNow);
        }

        /// <summary>
        ///     Returns false if the license does not have the specified connector or it has expired.
        ///     If the license <see cref="IsPerpetual" /> property is true, expiration is not checked
        /// </summary>
        /// <param name="connector"></param>
        /// <returns>True if the specified connector is licensed and has not expired. False if otherwise.</returns>
        public bool IsLicensed(Connector connector)
        {
            connector.ArgumentNull(nameof(connector));
            ((int) connector).ArgumentNotGreaterThanZero(nameof(connector));

            // Connector is a flags value, so a combined argument passes only when every bit in it
            // is licensed.
            return Connectors.HasFlag(connector) && (IsPerpetual || UtcExpiry >= DateTime.UtcNow);
        }

        /// <summary>
        ///     Helper method to retrieve a list of the available FeaturePacks.
        /// </summary>
        /// <param name="featurePacks"></param>
        /// <returns>
        ///     A collection of FeaturePacks in <see cref="FeaturePackDetail" />.
        /// </returns>
        public static IEnumerable<FeaturePackDetail> GetFeaturePackDeatils(IEnumerable<FeaturePack> featurePacks)
        {
            return featurePacks.Select(featurePack => new FeaturePackDetail(featurePack)).ToList();
        }

        /// <summary>
        ///     Sets the licensed <see cref="FeaturePack" />s.
        /// </summary>
        /// <param name="featurePacks"></param>
        public void SetFeaturePacks(IEnumerable<FeaturePack> featurePacks)
        {
            FeaturePacks = GetFeaturePackDeatils(featurePacks);
        }
    }
}
