using System;
using System.Collections.Generic;
using System.Linq;
using CydeTec.Core;
using CydeTec.Core.Hashing;

namespace CydeTec.Model.Licensing
{
    /// <summary>
    /// Fluent builder for LicenseSummary. Setter order matters: WithIsPerpetual must come before
    /// WithExpiry, and WithIsUnlimited or WithLicensedUsage before WithCapacity, because those
    /// later setters read the flags already set.
    /// </summary>
    public class LicenseSummaryBuilder
    {
        private Connector _connectors;
        private FeaturePack _coreFeaturePack = FeaturePack.DiscoveryCenter;
        private DateTime _expiry = DateTime.MinValue;
        /// <summary>
        /// Defaults to a single NotInitialized pack so FeaturePacks is never null when no packs are
        /// supplied.
        /// </summary>
        private IEnumerable<FeaturePackDetail> _featurePacks = new List<FeaturePackDetail> {new FeaturePackDetail(FeaturePack.NotInitialized)};
        private IEnumerable<Feature> _features = new List<Feature>();
        /// <summary>
        /// Issue date defaults to the moment the builder was created, in UTC, unless WithIssueDate
        /// overrides it.
        /// </summary>
        private DateTime _issueDate = DateTime.UtcNow;
        private bool _isPerpetual;
        private bool _isUnlimited;
        private LicensedUsage _licensedUsage;
        private Licensee _licensee;
        private string _machineKey = string.Empty;
        private string _solution;
        private string _version = "2.0";

        /// <summary>
        ///     Defines the LicenseSchema version.
        /// </summary>
        /// <param name="version">The version number of the Schema used.</param>
        /// <returns>LicenseSummaryBuilder</returns>
        public LicenseSummaryBuilder WithVersion(string version)
        {
            _version = version;
            return this;
        }

        /// <summary>
        ///     Sets the Machine Key for the license.
        /// </summary>
        /// <param name="machineKey">The Machine Key.</param>
        /// <returns>LicenseSummaryBuilder</returns>
        public LicenseSummaryBuilder WithMachineKey(string machineKey)
        {
            _machineKey = machineKey;
            return this;
        }

        /// <summary>
        ///     The Solution name tied to license.
        /// </summary>
        /// <param name="solution"></param>
        /// <returns>LicenseSummaryBuilder</returns>
        public LicenseSummaryBuilder WithSolutionName(string solution)
        {
            _solution = solution;
            return this;
        }

        /// <summary>
        ///     The Company licensed.
        /// </summary>
        /// <param name="licensee"></param>
        /// <returns>LicenseSummaryBuilder</returns>
        public LicenseSummaryBuilder WithLicensee(Licensee licensee)
        {
            _licensee = licensee;
            return this;
        }

        /// <summary>
        ///     Set the core product.
        /// </summary>
        /// <param name="corePack"></param>
        /// <returns></returns>
        public LicenseSummaryBuilder WithCoreFeaturePack(FeaturePack corePack)
        {
            _coreFeaturePack = corePack;
            return this;
        }

        /// <summary>
        ///     Set the Feature Packs to license.
        /// </summary>
        /// <param name="featurePacks"></param>
        /// <returns>LicenseSummaryBuilder</returns>
        public LicenseSummaryBuilder WithFeaturePacks(IEnumerable<FeaturePack> featurePacks)
        {
            _featurePacks = GetFeaturePackDeatils(featurePacks);
            return this;
        }

        /// <summary>
        ///     The enduser entitlements to licensed features.
        /// </summary>
        /// <param name="featurePackDetails"></param>
        /// <returns>LicenseSummaryBuilder</returns>
        public LicenseSummaryBuilder WithFeaturePackDetails(IEnumerable<FeaturePackDetail> featurePackDetails)
        {
            _featurePacks = featurePackDetails;
            return this;
        }

        /// <summary>
        ///     Sets the licensed <see cref="Connector" />s.
        /// </summary>
        /// <param name="connectors"></param>
        /// <returns>LicenseSummaryBuilder</returns>
        public LicenseSummaryBuilder WithConnectors(Connector connectors)
        {
            _connectors = connectors;
            return this;
        }

        /// <summary>
        ///     Sets the licensed features.
        /// </summary>
        /// <param name="features"></param>
        /// <returns></returns>
        public LicenseSummaryBuilder WithFeatures(IEnumerable<Feature> features)
        {
            _features = features;
            return this;
        }

        /// <summary>
        ///     Specifies whether the license expires.
        /// </summary>
        /// <param name="isPerpetual"></param>
        /// <returns>LicenseSummaryBuilder</returns>
        public LicenseSummaryBuilder WithIsPerpetual(bool isPerpetual)
        {
            _isPerpetual = isPerpetual;
            return this;
        }

        /// <summary>
        ///     Specifies the license expiration date.  Will not allow setting the date if the license has been marked as perpetual
        ///     <see cref="LicenseSummary.IsPerpetual" />
        /// </summary>
        /// <param name="expiry"></param>
        /// <returns>LicenseSummaryBuilder</returns>
        public LicenseSummaryBuilder WithExpiry(DateTime expiry)
        {
            // Once the licence is marked perpetual, the expiry is ignored and stays at
            // DateTime.MinValue. Calling WithExpiry before WithIsPerpetual(true) still stores the
            // date.
            if (!_isPerpetual)
            {
                _expiry = expiry;
            }

            return this;
        }

        /// <summary>
        ///     Specifies if the license allows unlimited data usage.
        /// </summary>
        /// <param name="isUnlimited"></param>
        /// <returns>LicenseSummaryBuilder</returns>
        public LicenseSummaryBuilder WithIsUnlimited(bool isUnlimited)
        {
            _isUnlimited = isUnlimited;
            // Passing false clears only the flag. Any Unlimited usage set earlier is kept.
            if (isUnlimited)
            {
                _licensedUsage = new LicensedUsage(LicensedUsageType.Unlimited, 0);
            }

            return this;
        }

        /// <summary>
        ///     Specifies the amount of data that can be crawled.
        /// </summary>
        /// <param name="licensedUsage"></param>
        /// <returns>LicenseSummaryBuilder</returns>
        public LicenseSummaryBuilder WithLicensedUsage(LicensedUsage licensedUsage)
        {
            _licensedUsage = licensedUsage;
            // Keeps the unlimited flag in step with the usage type. A null usage counts as not
            // unlimited.
            _isUnlimited = licensedUsage != null && licensedUsage.LicensedUsageType == LicensedUsageType.Unlimited;
            return this;
        }

        /// <summary>
        ///     Specifies the license issue date.
        /// </summary>
        /// <param name="issueDate"></param>
        /// <returns></returns>
        public LicenseSummaryBuilder WithIssueDate(DateTime issueDate)
        {
            _issueDate = issueDate;
            return this;
        }

        /// <summary>
        ///     Specifies the license expiration date, calculated from today.
        /// </summary>
        /// <param name="licenseDays">The number of days to add to today's date to calculate the license expiry date</param>
        /// <returns>LicenseSummaryBuilder</returns>
        public LicenseSummaryBuilder WithLicenseDays(int licenseDays)
        {
            // Unlike WithExpiry, this ignores the perpetual flag and always sets the expiry.
            var newDate = SystemTime.Now.AddDays(licenseDays);

            // Expiry is fixed at 23:59 on the target day. For example, Now of 10 Mar 14:20 with 30
            // days gives 9 Apr 23:59:00.
            _expiry = new DateTime(newDate.Year, newDate.Month, newDate.Day, 23, 59, 00);
            return this;
        }

        /// <summary>
        ///     Specifies the amount of data that can be crawled.
        /// </summary>
        /// <param name="capacity"></param>
        /// <returns>LicenseSummaryBuilder</returns>
        public LicenseSummaryBuilder WithCapacity(long? capacity)
        {
            // Has no effect once the licence is unlimited. A null capacity yields Unlimited usage
            // with 0 bytes, but the unlimited flag itself is not set.
            if (!_isUnlimited)
            {
                _licensedUsage = new LicensedUsage(capacity.HasValue ? LicensedUsageType.Used : LicensedUsageType.Unlimited, capacity ?? 0);
            }

            return this;
        }

        /// <summary>
        ///     Performs post validation of the values and compiles the license summary.
        /// </summary>
        /// <returns></returns>
        public LicenseSummary Build()
        {
            // The machine key defaults to empty, so a missing, empty or local host key is rejected.
            _machineKey.ArgumentNullOrEmpty("machineKey");
            _machineKey.ArgumentUnacceptable(HostNameHasher.LocalHash, "machineKey");
            _coreFeaturePack.ArgumentNull("coreFeaturePack");
            _licensee.ArgumentNull("licensee");
            _solution.ArgumentNull("solution");
            // A non-perpetual licence must have had an expiry set by WithExpiry or
            // WithLicenseDays.
            if (!_isPerpetual)
            {
                _expiry.ArgumentUnacceptable(DateTime.MinValue, "expiry");
            }

            // Metered licences must carry a usage limit. Unlimited ones may leave it null.
            if (!_isUnlimited)
            {
                _licensedUsage.ArgumentNull("licensedUsage");
            }

            return new LicenseSummary
            {
                LicenseVersion = _version,
                MachineKey = _machineKey,
                Solution = _solution,
                CoreProduct = _coreFeaturePack,
                FeaturePacks = _featurePacks,
                Connectors = _connectors,
                Expiry = _expiry,
                IsPerpetual = _isPerpetual,
                IssueDate = _issueDate,
                IsUnlimited = _isUnlimited,
                Licensee = _licensee,
                Features = _features,
                LicensedUsage = _licensedUsage
            };
        }

        /// <summary>
        /// Materialised with ToList so the source sequence is enumerated once, at the time it is
        /// set.
        /// </summary>
        private static IEnumerable<FeaturePackDetail> GetFeaturePackDeatils(IEnumerable<FeaturePack> featurePacks)
        {
            return featurePacks.Select(featurePack => new FeaturePackDetail(featurePack)).ToList();
        }
    }
}
