/*
 * Checks what a licence summary grants for connectors, feature packs and time, and which missing
 * or wrong terms make the builder refuse to build. NewBuilder gives each builder case a machine
 * key, a licensee, a solution name and a capacity, so a case varies only the term it is about. The
 * builder cases go through Build. The other cases set LicenseSummary properties directly, call
 * SetFeaturePacks, then ask IsLicensed. Expected expiry times are computed from DateTime.Now
 * inside the same test, so they hold only while the date stays the same during the run.
 */
using System;
using System.Collections.Generic;
using CydeTec.Core.Hashing;
using CydeTec.Model.Licensing;
using Xunit;

namespace CydeTec.Model.Tests
{
    /// <summary>
    /// Licence summary: what a summary licenses and until when, and the builder's refusals. No
    /// licence file or signature is made here; a signed licence is never read.
    /// </summary>
    public class LicensingTests
    {
        /// <summary>
        /// Sets every term except the licence length, so Build refuses this builder under "expiry"
        /// until a case adds WithLicenseDays or another term; the capacity is 1024 × 1024 × 1024 =
        /// 1,073,741,824.
        /// </summary>
        private static LicenseSummaryBuilder NewBuilder()
        {
            return new LicenseSummaryBuilder()
                .WithMachineKey("0A1B2C3D")
                .WithLicensee(new Licensee("Example Ltd"))
                .WithSolutionName("Discovery")
                .WithCapacity(1024L * 1024 * 1024);
        }

        [Fact]
        public void Build_GivesSummaryLicensingItsConnectorsAndPacksUntilExpiry()
        {
            // Connectors are combined as flags, while feature packs are passed as a list.
            var summary = NewBuilder()
                .WithConnectors(Connector.FileSystemConnector | Connector.SharePointConnector)
                .WithFeaturePacks(new[] { FeaturePack.DiscoveryCenter, FeaturePack.TagAndMigrate })
                .WithLicenseDays(30)
                .Build();

            Assert.True(summary.IsLicensed(Connector.SharePointConnector));
            Assert.False(summary.IsLicensed(Connector.ExchangeConnector));
            Assert.True(summary.IsLicensed(FeaturePack.TagAndMigrate));
            Assert.False(summary.IsLicensed(FeaturePack.Automation));
            // The expected time is today at midnight plus 30 days, 23 hours and 59 minutes: a
            // licence built on day 1 of a month ends on day 31 at 23:59.
            Assert.Equal(DateTime.Now.Date.AddDays(30).AddHours(23).AddMinutes(59), summary.Expiry);
        }

        /// <summary>
        /// A value carrying several flags is licensed only when the summary holds all of them:
        /// FileSystem plus Exchange fails, because Exchange is missing even though FileSystem is
        /// present.
        /// </summary>
        [Theory]
        [InlineData(Connector.FileSystemConnector, true)]
        [InlineData(Connector.ExchangeConnector, false)]
        [InlineData(Connector.FileSystemConnector | Connector.SharePointConnector, true)]
        [InlineData(Connector.FileSystemConnector | Connector.ExchangeConnector, false)]
        public void IsLicensed_Connector_NeedsEveryFlagAsked(Connector asked, bool expected)
        {
            // IsPerpetual takes expiry out of the answer, so the flag check alone decides.
            var summary = new LicenseSummary
            {
                Connectors = Connector.FileSystemConnector | Connector.SharePointConnector,
                IsPerpetual = true
            };

            Assert.Equal(expected, summary.IsLicensed(asked));
        }

        [Theory]
        [InlineData(FeaturePack.DiscoveryCenter, true)]
        [InlineData(FeaturePack.ManagementReporting, false)]
        public void IsLicensed_FeaturePack_NeedsThePackInTheList(FeaturePack asked, bool expected)
        {
            // No connectors are set here; the pack check reads only the list passed to
            // SetFeaturePacks.
            var summary = new LicenseSummary { IsPerpetual = true };
            summary.SetFeaturePacks(new[] { FeaturePack.DiscoveryCenter, FeaturePack.TextAnalysis });

            Assert.Equal(expected, summary.IsLicensed(asked));
        }

        [Fact]
        public void IsLicensed_RefusesUninitialisedValues()
        {
            var summary = new LicenseSummary { Connectors = Connector.FileSystemConnector, IsPerpetual = true };
            summary.SetFeaturePacks(new[] { FeaturePack.DiscoveryCenter });

            // The NotInitialized member of either enum is refused with an ArgumentException that
            // names the parameter, instead of being answered true or false.
            Assert.Throws<ArgumentException>("connector", () => summary.IsLicensed(Connector.NotInitialized));
            Assert.Throws<ArgumentException>("featurePack", () => summary.IsLicensed(FeaturePack.NotInitialized));
        }

        /// <summary>
        /// A summary that expired a day ago is refused unless it is perpetual, in which case the
        /// past date is ignored; the parameterless IsLicensed follows the same rule as the
        /// connector check.
        /// </summary>
        [Theory]
        [InlineData(false, -1, false)]
        [InlineData(false, 1, true)]
        [InlineData(true, -1, true)]
        public void IsLicensed_ChecksExpiryUnlessPerpetual(bool isPerpetual, int expiryDays, bool expected)
        {
            var summary = new LicenseSummary
            {
                Connectors = Connector.FileSystemConnector,
                IsPerpetual = isPerpetual,
                Expiry = DateTime.Now.AddDays(expiryDays)
            };
            summary.SetFeaturePacks(new[] { FeaturePack.DiscoveryCenter });

            Assert.Equal(expected, summary.IsLicensed(Connector.FileSystemConnector));
            Assert.Equal(expected, summary.IsLicensed());
        }

        [Theory]
        [InlineData(30)]
        [InlineData(0)]
        public void CalculateExpiryDate_IsDayCountAheadAt2359(int days)
        {
            // Zero days gives today at 23:59, so a licence made with no days still lasts to the
            // end of the current day.
            var expected = DateTime.Now.Date.AddDays(days).AddHours(23).AddMinutes(59);

            Assert.Equal(expected, LicenseSummary.CalculateExpiryDate(days));
        }

        /// <summary>
        /// Each case pairs the ParamName the refusal must carry with a factory that makes a new
        /// builder, so cases share no builder state; the first case skips NewBuilder because it
        /// must never set a key.
        /// </summary>
        public static IEnumerable<object[]> Refusals()
        {
            // The machine key: never given, given empty or null, or the local host hash.
            yield return new object[] { "machineKey", new Func<LicenseSummaryBuilder>(() => new LicenseSummaryBuilder()
                .WithLicensee(new Licensee("Example Ltd")).WithSolutionName("Discovery").WithCapacity(1L).WithLicenseDays(30)) };
            yield return new object[] { "machineKey", new Func<LicenseSummaryBuilder>(() => NewBuilder().WithMachineKey(string.Empty).WithLicenseDays(30)) };
            yield return new object[] { "machineKey", new Func<LicenseSummaryBuilder>(() => NewBuilder().WithMachineKey(null).WithLicenseDays(30)) };
            // A key equal to the local host hash is refused like a missing key.
            yield return new object[] { "machineKey", new Func<LicenseSummaryBuilder>(() => NewBuilder().WithMachineKey(HostNameHasher.LocalHash).WithLicenseDays(30)) };
            // Not perpetual and no expiry set.
            yield return new object[] { "expiry", new Func<LicenseSummaryBuilder>(() => NewBuilder()) };
            // Metered with no usage.
            yield return new object[] { "licensedUsage", new Func<LicenseSummaryBuilder>(() => NewBuilder().WithLicensedUsage(null).WithLicenseDays(30)) };
            // This case and the usage case also add licence days, so the expiry refusal cannot
            // fire in place of the one under test.
            yield return new object[] { "licensee", new Func<LicenseSummaryBuilder>(() => NewBuilder().WithLicensee(null).WithLicenseDays(30)) };
        }

        [Theory]
        [MemberData(nameof(Refusals))]
        public void Build_RefusesMissingOrLocalMachineKeyAndMissingTerms(string paramName, Func<LicenseSummaryBuilder> builder)
        {
            // ThrowsAny also accepts ArgumentNullException and other subtypes, so ParamName is the
            // only thing that pins each refusal.
            var error = Assert.ThrowsAny<ArgumentException>(() => builder().Build());

            Assert.Equal(paramName, error.ParamName);
        }
    }
}
