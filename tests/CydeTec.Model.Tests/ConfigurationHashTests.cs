/*
 * Pins the text signatures and hash bytes of action configurations and saved views. Report
 * signatures are '+Name:value' parts in a fixed order. A provider picks the hasher by action type,
 * and each hasher refuses configurations of another kind. Saved-view signatures build on the
 * configuration signature; the view adds its scope in front, and the file list hash adds scope and
 * selections after it. NewDbView feeds most signatures, so changing any of its values shifts many
 * expected strings and hashes at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CydeTec.Model.Actions;
using CydeTec.Model.Actions.ActionData;
using CydeTec.Model.Actions.Configurations;
using CydeTec.Model.Data.DbModel;
using CydeTec.Model.MetaData;
using AoiBuilder = CydeTec.Model.Reporting.AoiBuilder;
using CydeTec.Model.Reporting.SavedViews;
using CydeTec.Model.Topology;
using Xunit;

namespace CydeTec.Model.Tests
{
    /// <summary>
    /// Configuration hashes: the MD5 signature of report action configurations and the CRC32
    /// cache keys of saved views. Expected hashes were computed apart from the code (MD5 and
    /// zlib's CRC32 of the signature's bytes).
    /// </summary>
    public class ConfigurationHashTests
    {
        /// <summary>
        /// This is NewDbView(5)'s configuration signature. MinDateValue's 13:00 time is dropped to
        /// the date, MinFileSize defaults to 0 and still appears, and MetadataFilter stays empty.
        /// </summary>
        private const string ContainersSignature = "+ReportType:5+Depth:2+IncludeNoValue:True+DateType:Created"
            + "+MinDate:2020-01-02+MaxDate:2020-02-03+MetadataFilter:+MinFileSize:0+MaxFileSize:10+FileSizeMetric:1024";

        private static ActionConfigurationHasherProvider NewProvider()
        {
            // Get returns the hasher registered for an action type; FileList is covered by neither
            // one.
            return new ActionConfigurationHasherProvider(new IActionConfigurationHasher[]
            {
                new ReportActionConfigurationHasher(),
                new DuplicationCleanserActionConfigurationHasher()
            });
        }

        private static SavedViewConfiguration NewViewConfiguration(int id)
        {
            // Report signatures use only the configuration id, which appears as
            // SavedViewConfiguration:5.
            return SavedViewConfiguration.Create(new DbSavedViewConfiguration { ConfigurationId = id, ConfigurationName = "Files" });
        }

        private static DbSavedView NewDbView(int typeId)
        {
            return new DbSavedView
            {
                Id = 3,
                Name = "Containers view",
                ConfigurationId = 4,
                ConfigurationName = "Containers",
                TypeId = typeId,
                TypeName = "Containers",
                Depth = 2,
                IncludeNoValueResults = true,
                DateType = "Created",
                MinDateValue = new DateTime(2020, 1, 2, 13, 0, 0),
                MaxDateValue = new DateTime(2020, 2, 3),
                MaxFileSizeValue = 10,
                FileSizeMetric = 1024,
                AoiId = 6,
                AoiName = "Finance",
                AoiLocations = new[] { LocationBuilder.BuildLocation(7), LocationBuilder.BuildLocation(4) },
                CreatedBy = "alice",
                LastSavedBy = "alice",
                LastSavedDate = new DateTime(2020, 3, 1)
            };
        }

        private static string Hex(byte[] hash)
        {
            // BitConverter separates the bytes with dashes; removing them gives uppercase hex to
            // compare against.
            return BitConverter.ToString(hash).Replace("-", string.Empty);
        }

        [Fact]
        public void ReportActionHash_IsMd5OfTheConfigurationSignature()
        {
            var configuration = new DeleteReportActionConfiguration
            {
                ActionType = ActionType.Delete,
                SavedViewConfiguration = NewViewConfiguration(5),
                OriginalFileAction = OriginalFileAction.Keep,
                QuarantineFiles = QuarantineFiles.Quarantine,
                Selections = new Dictionary<int, string> { { 3, "a" }, { 7, "b" } }
            };

            var hash = NewProvider().Get(ActionType.Delete).CalculateHash(configuration);

            // Selections are written as id=value pairs joined by commas.
            Assert.Equal("+ActionType:Delete+SavedViewConfiguration:5+OriginalFileAction:Keep+QuarantineFiles:Quarantine+Selections:3=a,7=b", hash.Signature);
            Assert.Equal("D5BBBD72BBFB6EA1E946ECCB1DB53FC4", Hex(hash.Hash));
        }

        public static IEnumerable<object[]> OptionalParts()
        {
            // Unset, zero and "none" values are left out of the signature.
            yield return new object[] { new Action<ReportActionConfiguration>(c =>
            {
                // A ResourceId of 0 counts as no target location.
                c.TargetLocation = new Location { ResourceId = 0 };
                c.MappingSetId = 0;
                c.TransformationSetId = 0;
                c.MaxContainerDepth = 0;
                c.FieldId = 0;
                c.CleanupEmptyContainers = CleanUpContainerAction.None;
                c.ExistingContainerPermissionAction = ExistingContainerPermissionAction.None;
                c.QuarantineFiles = QuarantineFiles.None;
                c.Selections = new Dictionary<int, string>();
            }), "" };
            // Set values are written in a fixed order whatever order they were set in; false is
            // a value.
            yield return new object[] { new Action<ReportActionConfiguration>(c =>
            {
                // None drops the QuarantineFiles part, whereas the Delete case above writes
                // Quarantine.
                c.QuarantineFiles = QuarantineFiles.None;
                c.CreateShortcuts = false;
                c.FieldId = 9;
                c.TransformationSetId = 2;
                c.MappingSetId = 1;
                // TargetLocation is set last yet comes first in the signature, written as its id
                // 12.
                c.TargetLocation = LocationBuilder.BuildLocation(12);
            }), "+TargetLocation:12+MappingSetId:1+TransformationSetId:2+FieldId:9+CreateShortcuts:False" };
            yield return new object[] { new Action<ReportActionConfiguration>(c =>
            {
                c.QuarantineFiles = QuarantineFiles.None;
                // Markup values are written as field id=value; the field names Colour and State
                // are not part of the signature.
                c.MarkupValues = new[] { new MetadataValue(3, "Colour", "Red"), new MetadataValue(7, "State", "Done") };
            }), "+MarkupValues:3=Red,7=Done" };
        }

        [Theory]
        [MemberData(nameof(OptionalParts))]
        public void ReportActionSignature_HasOnlySetPartsInFixedOrder(Action<ReportActionConfiguration> setUp, string expectedParts)
        {
            var configuration = new MarkupReportActionConfiguration
            {
                ActionType = ActionType.Markup,
                SavedViewConfiguration = NewViewConfiguration(5)
            };
            // setUp runs after the required parts are set, so those parts always lead the
            // signature.
            setUp(configuration);

            var hash = new ReportActionConfigurationHasher().CalculateHash(configuration);

            Assert.Equal("+ActionType:Markup+SavedViewConfiguration:5" + expectedParts, hash.Signature);
        }

        [Fact]
        public void ReportActionHash_RefusesOtherConfigurationsAndUnknownActionTypes()
        {
            var hasher = new ReportActionConfigurationHasher();

            // The parameter name is asserted too, so each exception must name configuration or
            // actionType.
            Assert.Throws<ArgumentException>("configuration", () => hasher.CalculateHash(null));
            Assert.Throws<ArgumentException>("configuration", () => hasher.CalculateHash(new DuplicationCleanserActionConfiguration()));
            Assert.Throws<ArgumentException>("actionType", () => NewProvider().Get(ActionType.FileList));
            // Duplication cleanser types go to their own hasher, which refuses report configurations.
            Assert.Throws<ArgumentException>("configuration",
                () => NewProvider().Get(ActionType.DeleteDuplicate).CalculateHash(new DeleteReportActionConfiguration()));
        }

        [Fact]
        public void SavedViewHashes_AreCrc32OfTheSignatures()
        {
            var view = SavedView.Create(NewDbView(5));

            var configurationHash = view.Configuration.GetConfigurationHash();
            var viewHash = view.GetViewHash();

            Assert.Equal(ContainersSignature, configurationHash.Signature);
            Assert.Equal("B578D409", Hex(configurationHash.Hash));
            // Locations 7 and 4 are listed as 4|7, so the order in which AoiLocations is given
            // does not change the hash.
            Assert.Equal("+aoi:4|7+" + ContainersSignature, viewHash.Signature);
            Assert.Equal("0A6BB21C", Hex(viewHash.Hash));
        }

        /// <summary>
        /// An empty array is not treated like null; it produces its own hash.
        /// </summary>
        [Theory]
        [InlineData(false, null, "54075BEC")]
        [InlineData(false, new[] { 1, 2 }, "27E97B0D")]
        [InlineData(false, new int[0], "A374CC26")]
        [InlineData(true, null, "ADD61843")]
        public void ReportFileListHash_AddsScopeAndSelectionsToConfigurationSignature(bool onAoi, int[] selectionFilters, string expected)
        {
            var configuration = SavedView.Create(NewDbView(5)).Configuration;
            var actionData = (IReportActionDataAdapter)new DeleteActionDataFactory().Create(new DbActionData
            {
                Id = 1,
                ConfigurationId = 2,
                ConfigurationName = "Delete old files",
                ActionType = ActionType.Delete,
                Username = "alice",
                SourceLocation = onAoi ? null : LocationBuilder.BuildLocation(8),
                Aoi = onAoi ? AoiBuilder.Build(6, "Finance", locations: new[] { LocationBuilder.BuildLocation(7), LocationBuilder.BuildLocation(4) }) : null,
                SavedViewConfiguration = configuration,
                Selections = new Dictionary<int, string> { { 3, "a" }, { 7, "b" } },
                QuarantineFiles = QuarantineFiles.None
            });

            var hash = SavedViewCacheHasher.GetReportFileListHash(actionData, selectionFilters);

            // CRC32 of ContainersSignature + "+Aoi:0+Location:8+Selections:" and the action's
            // selections (3,7), the given ids (1,2) or none; on an AOI "+Aoi:4|7+Location:0+...".
            Assert.Equal(expected, Hex(hash));
        }

        [Theory]
        [InlineData(5, true)]
        [InlineData(3, false)]
        public void ViewSignature_ReadsDepthOnlyForContainersAndLocationWithoutAoi(int typeId, bool hasDepth)
        {
            var db = NewDbView(typeId);
            // With AoiId at 0, the view signature uses the location instead, as +rid:8.
            db.AoiId = 0;
            db.LocationId = 8;

            var signature = SavedView.Create(db).GetViewHash().Signature;

            // The double plus appears because the rid part ends with a plus and the configuration
            // signature starts with its own.
            Assert.StartsWith("+rid:8++ReportType:" + typeId + "+", signature);
            // Only type 5 includes a Depth part; type 3 leaves it out entirely.
            Assert.Equal(hasDepth, signature.Contains("+Depth:2"));
        }

        [Fact]
        public void ConfigurationSignature_AddsFieldAndMasterAoiWhenSet()
        {
            var db = NewDbView(6);
            db.FieldId = 11;
            db.FieldName = "Client";
            // The master strategy is written as the number 3, and MasterAoiLocations stays empty
            // because no locations are given.
            db.MasterStrategyType = MasterSelectionStrategyType.AreaOfInterest;
            db.MasterStrategyAoiId = 6;

            var signature = SavedViewConfiguration.Create(db).GetConfigurationHash().Signature;

            // The new parts sit between IncludeNoValue and DateType.
            Assert.Contains("+IncludeNoValue:True+MetadataField:11+MasterStrategy:3+MasterAoi:6+MasterAoiLocations:+DateType:", signature);
        }
    }
}
