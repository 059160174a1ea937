/*
 * Tests for statistics and cost calculations. Resource and statistics builders are checked for
 * overlapping start locations, summed area-of-interest figures and skimmed status. ContainerCost
 * is checked for how a cost follows a folder's local, inherited, child or default storage tier.
 * ManagementReportStatisticsTracker runs against mocked topology, tier and connector services, set
 * up through TrackerSetup, and must file stubs and file actions under the right report location
 * and tier. IndexActionStatusReportFactory must report what stands in the way of each index
 * action. Tier and Folder build the tiers and folders that most of these tests share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CydeTec.ConnectorsFramework;
using CydeTec.ConnectorsFramework.FileSystem;
using CydeTec.Core;
using CydeTec.Model.Analysis;
using CydeTec.Model.Data.SystemInfo;
using CydeTec.Model.Indexing;
using CydeTec.Model.Performance;
using CydeTec.Model.Scheduling;
using CydeTec.Model.Services.ConnectorFramework;
using CydeTec.Model.Services.StorageTiering;
using CydeTec.Model.Services.Topology;
using CydeTec.Model.StorageTiering;
using CydeTec.Model.StorageTiering.Dto;
using CydeTec.Model.SystemInfo;
using CydeTec.Model.Topology;
using Moq;
using Xunit;

namespace CydeTec.Model.Tests
{
    public class StatisticsTests
    {
        /// <summary>
        /// Sizes are whole multiples of 2^30 bytes, so a cost is the size in GB times the tier's
        /// cost per GB; 5 GB at 0.02 gives 0.1.
        /// </summary>
        private const long OneGb = 1024L * 1024 * 1024;

        private static readonly DateTime Jan2019 = new DateTime(2019, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private static readonly DateTime Jan2021 = new DateTime(2021, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// EnsureInitialised runs before every tier is made, so the mapper is configured whichever
        /// test builds a tier first.
        /// </summary>
        private static StorageTier Tier(int id, string name, decimal costPerGb, bool isDefault = false)
        {
            ModelMapping.EnsureInitialised();
            return StorageTier.Create(new StorageTierDto { Id = id, Name = name, ItemCostRaw = costPerGb, IsDefault = isDefault });
        }

        /// <summary>
        /// Every folder is marked Completed and uses the "FileSystem" connector; a null tier leaves
        /// the folder without a local tier.
        /// </summary>
        private static Container Folder(int id, string path, long size, StorageTier tier = null)
        {
            return ResourceBuilder.Build(id, "f" + id, new Uri(path), size, null, false, 0, 0, 0,
                (int)RetrievalStatus.Completed, "FileSystem", (int)ResourceType.Folder, storageTier: tier);
        }

        #region ResourceBuilder

        [Fact]
        public void OverlappingStartLocationsAreFoundPastSiblingsThatSortBetween()
        {
            // "/srv/data 2019" sorts between "/srv/data" and "/srv/data/sub", because a space
            // comes before '/' in ordinal order. The overlapping pair must still be found even
            // though it is not adjacent after sorting, and the unrelated sibling must be left out.
            var error = Assert.Throws<ANLocationException>(() =>
                ResourceBuilder.Build(new[] { "/srv/data", "/srv/data 2019", "/srv/data/sub" }, new FileSystemConnector(false), true));

            Assert.Equal(new[] { "/srv/data", "/srv/data/sub" }, error.Locations);
        }

        #endregion

        #region ContainerStatistics

        [Fact]
        public void AreaOfInterestStatisticsAddUpItsContainers()
        {
            // The first container has NotStarted status, which counts as skimmed. The second has
            // Completed status and a null newest date.
            var first = ContainerStatisticsBuilder.Build(new[] { 1 }, totalSize: 100, totalFiles: 3, totalFolders: 1,
                oldestDateModified: Jan2021, newestDateModified: Jan2021, retrievalStatus: RetrievalStatus.NotStarted);
            first.CalculatedFieldStatistics = new[] { ContainerStatisticsBuilder.BuildContainerFieldResult(7, "SSN", 3, 1, true) };
            var second = ContainerStatisticsBuilder.Build(new[] { 2 }, totalSize: 50, totalFiles: 2, totalFolders: 4,
                oldestDateModified: Jan2019, newestDateModified: null, retrievalStatus: RetrievalStatus.Completed);
            second.CalculatedFieldStatistics = new[]
            {
                ContainerStatisticsBuilder.BuildContainerFieldResult(7, "SSN", 2, 2, true),
                ContainerStatisticsBuilder.BuildContainerFieldResult(9, "IBAN", 2, 0, false)
            };

            // The null entry in the list must be ignored. The expected totals are 100+50 size, 3+2
            // files and 1+4 folders; the oldest date is the minimum, and the null newest date does
            // not displace Jan2021.
            var aoi = ContainerStatisticsBuilder.BuildAoiStatistics(new[] { 1, 2 }, new[] { first, null, second });

            Assert.Equal(150, aoi.TotalSize);
            Assert.Equal(5, aoi.TotalFiles);
            Assert.Equal(5, aoi.TotalFolders);
            Assert.Equal(Jan2019, aoi.OldestDateModified);
            Assert.Equal(Jan2021, aoi.NewestDateModified);
            Assert.False(aoi.IsSkimmed);
            // Field results are merged by FieldId. For field 7 the totals are 3+2=5 and 1+2=3
            // matching; field 9 appears only in the second container.
            var fields = aoi.CalculatedFieldStatistics.OrderBy(f => f.FieldId).ToList();
            Assert.Equal(new[] { 7, 9 }, fields.Select(f => f.FieldId));
            Assert.Equal(new[] { 5, 2 }, fields.Select(f => f.TotalFileCount));
            Assert.Equal(new[] { 3, 0 }, fields.Select(f => f.MatchingFileCount));
            // The first container still reports its own 3, so aggregating must not change the
            // input statistics.
            Assert.Equal(3, first.CalculatedFieldStatistics.Single().TotalFileCount);
            // An area of interest with no container statistics counts as skimmed.
            Assert.True(ContainerStatisticsBuilder.BuildAoiStatistics(new[] { 1 }, new ContainerStatistics[0]).IsSkimmed);
        }

        /// <summary>
        /// Statuses before Completed count as skimmed; Completed, CompletedWithWarning and
        /// Analysing do not.
        /// </summary>
        [Theory]
        [InlineData(RetrievalStatus.Unassigned, true)]
        [InlineData(RetrievalStatus.NotStarted, true)]
        [InlineData(RetrievalStatus.HasMetadata, true)]
        [InlineData(RetrievalStatus.Completed, false)]
        [InlineData(RetrievalStatus.CompletedWithWarning, false)]
        [InlineData(RetrievalStatus.Analysing, false)]
        public void ContainerIsSkimmedUntilRetrievalCompletes(RetrievalStatus status, bool skimmed)
        {
            Assert.Equal(skimmed, ContainerStatisticsBuilder.Build(new[] { 1 }, retrievalStatus: status).IsSkimmed);
        }

        [Fact]
        public void NegativeCountsAndUnsetFieldIdsAreRejected()
        {
            Assert.Equal("totalFiles", Assert.ThrowsAny<ArgumentException>(() => ContainerStatisticsBuilder.Build(new[] { 1 }, totalFiles: -1)).ParamName);
            Assert.Equal("fieldId", Assert.ThrowsAny<ArgumentException>(() => ContainerStatisticsBuilder.BuildContainerFieldResult(0, "SSN", 1, 1, true)).ParamName);
        }

        #endregion

        #region ContainerCost

        [Fact]
        public void FolderCostSplitsByTheTiersOfItsChildren()
        {
            // fast costs 0.02 per GB and cheap is the default tier at 0.01. The parent has size 0,
            // so the 5 GB fast child gives 0.1 and the 10 GB untiered child falls back to cheap
            // for another 0.1, total 0.2. Because two tiers take part, the inherited tier is a
            // CompositeStorageTier.
            var fast = Tier(1, "fast", 0.02m);
            var cheap = Tier(2, "cheap", 0.01m, true);
            var parent = Folder(10, "file:///data", 0);
            var children = new List<Container> { Folder(11, "file:///data/a", 5 * OneGb, fast), Folder(12, "file:///data/b", 10 * OneGb) };

            var cost = ContainerCost.CreateFromChildren(parent, children, cheap, () => "EUR");

            Assert.Equal(0.2, cost.Cost, 6);
            Assert.Equal(0.1, cost.CostSplit[fast], 6);
            Assert.Equal(0.1, cost.CostSplit[cheap], 6);
            Assert.IsType<CompositeStorageTier>(cost.InheritedTier);
            Assert.Equal("EUR", cost.Currency);
        }

        /// <summary>
        /// The test folder is 5 GB on fast. "local" gives 5×0.02=0.1 with no inherited tier.
        /// "inherited" with fast gives 0.1 and no local tier, though the folder has one. Two fast
        /// children give 0.2. With no default tier an untiered child costs nothing, so one fast and
        /// one untiered child give 0.1 under a composite tier.
        /// </summary>
        [Theory]
        // Children: null = none, "" = a child without a tier, "fast" = a child on the fast tier.
        [InlineData("local", 0.1, "fast", null)]
        [InlineData("inherited", 0.1, null, "fast")]
        [InlineData("inherited-none", 0, null, null)]
        [InlineData("children:fast,fast", 0.2, null, "fast")]
        [InlineData("children:,", 0.05, null, "cheap")]
        [InlineData("children-no-default:,", 0, null, null)]
        [InlineData("children-no-default:fast,", 0.1, null, "composite")]
        public void ContainerCostFollowsTheTierItComesFrom(string source, double expected, string localTier, string inheritedTier)
        {
            var fast = Tier(1, "fast", 0.02m);
            var cheap = Tier(2, "cheap", 0.01m, true);
            var folder = Folder(10, "file:///data", 5 * OneGb, fast);
            Func<string> currency = () => "EUR";
            // Text after the colon, split on commas, gives one 5 GB child per entry; "fast" puts
            // the child on fast, and any other entry, even empty, leaves it untiered.
            var childTiers = source.Contains(":") ? source.Split(':')[1].Split(',') : new string[0];
            var children = childTiers.Select((t, i) => Folder(20 + i, "file:///data/" + i, 5 * OneGb, t == "fast" ? fast : null)).ToList();

            ContainerCost cost;
            switch (source.Split(':')[0])
            {
                case "local":
                    cost = ContainerCost.CreateFromLocalTier(folder, currency);
                    break;
                case "inherited":
                    cost = ContainerCost.CreateFromInheritedTier(folder, fast, currency);
                    break;
                case "inherited-none":
                    cost = ContainerCost.CreateFromInheritedTier(folder, null, currency);
                    break;
                case "children":
                    cost = ContainerCost.CreateFromChildren(folder, children, cheap, currency);
                    break;
                // Prefixes not matched above, such as "children-no-default", build from the
                // children with a null default tier.
                default:
                    cost = ContainerCost.CreateFromChildren(folder, children, null, currency);
                    break;
            }

            Assert.Equal(expected, cost.Cost, 6);
            // The per-tier split must always add up to the total cost.
            Assert.Equal(expected, cost.CostSplit.Values.Sum(), 6);
            Assert.Equal(localTier, cost.LocalTier?.Name);
            Assert.Equal(inheritedTier, cost.InheritedTier?.Name);
            Assert.Equal("EUR", cost.Currency);
        }

        [Fact]
        public void LocalTierCostNeedsATier()
        {
            // The folder has no tier, so a cost from its local tier must be refused.
            Assert.ThrowsAny<ArgumentException>(() => ContainerCost.CreateFromLocalTier(Folder(10, "file:///data", OneGb), () => "EUR"));
        }

        #endregion

        #region ManagementReportStatisticsTracker

        /// <summary>
        /// Holds the mocks behind a tracker. The constructor registers the given tiers, returns a
        /// FileSystemConnector for "FileSystem", and gives every container no ancestors by default.
        /// </summary>
        private class TrackerSetup
        {
            public readonly Mock<ITopologyService> Topology = new Mock<ITopologyService>();
            public readonly Mock<IStorageTierService> Tiers = new Mock<IStorageTierService>();
            public readonly Mock<IConnectorService> Connectors = new Mock<IConnectorService>();

            public TrackerSetup(params StorageTier[] tiers)
            {
                Tiers.Setup(s => s.Get()).Returns(tiers);
                foreach (var tier in tiers)
                {
                    // One setup per tier, so GetById returns only tiers passed in; an id not given
                    // returns Moq's default.
                    Tiers.Setup(s => s.GetById(tier.Id)).Returns(tier);
                }
                Connectors.Setup(s => s.GetConnector("FileSystem", It.IsAny<ConnectorCaching>())).Returns(new FileSystemConnector(false));
                Topology.Setup(s => s.GetAncestorIds(It.IsAny<int>(), It.IsAny<bool>())).Returns(new int[0]);
            }

            public Container Add(Container container, params Container[] ancestors)
            {
                // Containers are looked up by their AbsoluteUri, so the tracker must ask with that
                // exact form.
                Topology.Setup(s => s.GetContainer(container.Path.AbsoluteUri, It.IsAny<bool>())).Returns(container);
                if (ancestors.Any())
                {
                    // Moq uses the latest matching setup, so this per-id result overrides the
                    // empty default from the constructor. GetContainers matches any ids, so the
                    // last Add with ancestors decides it for every container.
                    Topology.Setup(s => s.GetAncestorIds(container.Id, It.IsAny<bool>())).Returns(ancestors.Select(a => a.Id).ToList());
                    // Callers pass ancestors root first, so reversing returns the nearest ancestor
                    // first.
                    Topology.Setup(s => s.GetContainers(It.IsAny<IEnumerable<int>>())).Returns(ancestors.Reverse().ToList());
                }
                return container;
            }

            public ManagementReportStatisticsTracker Build()
            {
                return new ManagementReportStatisticsTracker(Connectors.Object, Topology.Object, Tiers.Object) { ReportType = "Volume" };
            }
        }

        [Fact]
        public void FileActionsAddUpUnderTheReportLocationAboveThem()
        {
            // The users folder carries its own fast tier with id 2. jsmith has no tier, so its
            // tier must come from users.
            var setup = new TrackerSetup(Tier(1, "cheap", 0.01m, true), Tier(2, "fast", 0.02m));
            var users = Folder(5, "file:///srv/users", 0, Tier(2, "fast", 0.02m));
            setup.Add(Folder(6, "file:///srv/users/jsmith", 0), users);
            var tracker = setup.Build();

            tracker.RegisterFileStub(new Uri("file:///srv/users/jsmith"));
            tracker.RegisterFileAction("FileSystem", "/srv/users/jsmith/Desktop/2014/plan.xlsx", 1000);
            // The first action gives no count and the second gives 2; the expected total of 3
            // files means the omitted count is 1. Sizes add to 1000+500=1500.
            tracker.RegisterFileAction("FileSystem", "/srv/users/jsmith/Documents/tax.pdf", 500, 2);

            var statistics = tracker.ManagementReportStatistics.Single();
            Assert.Equal("/srv/users/jsmith", statistics.LocationPath);
            Assert.Equal(6, statistics.LocationId);
            Assert.Equal(3, statistics.TotalFiles);
            Assert.Equal(1500, statistics.TotalSize);
            Assert.Equal("fast", statistics.StorageTier);
            Assert.Equal(0.02m, statistics.StorageTierCost);
            Assert.Equal("Volume", statistics.ReportType);
        }

        /// <summary>
        /// For "none" the setup leaves out cheap, the only default tier, so no fallback remains.
        /// </summary>
        [Theory]
        // Own tier first, then the nearest ancestor with a tier, then the default tier, else none.
        [InlineData("own", "gold")]
        [InlineData("ancestor", "fast")]
        [InlineData("default", "cheap")]
        [InlineData("none", null)]
        public void StubsTakeTheNearestStorageTier(string where, string expected)
        {
            var cheap = Tier(1, "cheap", 0.01m, true);
            var fast = Tier(2, "fast", 0.02m);
            var gold = Tier(3, "gold", 0.05m);
            var setup = where == "none" ? new TrackerSetup(fast, gold) : new TrackerSetup(cheap, fast, gold);
            var root = Folder(4, "file:///srv", 0);
            var users = Folder(5, "file:///srv/users", 0, where == "ancestor" ? fast : null);
            // jsmith is 7 bytes with 2 files; since readCurrentStatistics is true, those figures
            // must appear as the stub's totals with no file actions.
            var jsmith = setup.Add(Folder(6, "file:///srv/users/jsmith", 7, where == "own" ? gold : null), root, users);
            jsmith.NumberOfFiles = 2;
            var tracker = setup.Build();

            // The stub's totals come straight from the registered container's own size and file
            // count.
            tracker.RegisterFileStub(new Uri("file:///srv/users/jsmith"), readCurrentStatistics: true);

            var statistics = tracker.ManagementReportStatistics.Single();
            Assert.Equal(expected, statistics.StorageTier);
            Assert.Equal(2, statistics.TotalFiles);
            Assert.Equal(7, statistics.TotalSize);
        }

        [Fact]
        public void ARootStubIsCountedPerStorageTierLocation()
        {
            var cheap = Tier(1, "cheap", 0.01m, true);
            var fast = Tier(2, "fast", 0.02m);
            var setup = new TrackerSetup(cheap, fast);
            // root has no ancestors and no tier; its rows come from GetChildLocationsByStorageTier
            // instead.
            var root = setup.Add(Folder(1, "file:///", 0));
            var hot = Folder(2, "file:///hot", 100, fast);
            hot.NumberOfFiles = 3;
            var cold = Folder(3, "file:///cold", 50);
            cold.NumberOfFiles = 1;
            setup.Topology.Setup(s => s.GetChildLocationsByStorageTier(root.Id)).Returns(new[] { hot, cold });
            var tracker = setup.Build();

            // A stub at the root must give one row per tiered child location, not one row for the
            // root.
            tracker.RegisterFileStub(new Uri("file:///"), readCurrentStatistics: true);

            var statistics = tracker.ManagementReportStatistics.OrderBy(m => m.LocationId).ToList();
            Assert.Equal(new[] { "/hot", "/cold" }, statistics.Select(m => m.LocationPath));
            Assert.Equal(new[] { 3, 1 }, statistics.Select(m => m.TotalFiles));
            Assert.Equal(new[] { 100L, 50L }, statistics.Select(m => m.TotalSize));
            // cold has no tier, so it falls back to the default cheap tier.
            Assert.Equal(new[] { "fast", "cheap" }, statistics.Select(m => m.StorageTier));
        }

        [Fact]
        public void ActionsOutsideAnyReportLocationGoToTheTopFolder()
        {
            // No tiers are registered here, and /srv is registered as a container but not as a
            // stub.
            var setup = new TrackerSetup();
            setup.Add(Folder(6, "file:///srv/users/jsmith", 0));
            setup.Add(Folder(3, "file:///srv", 0));
            var tracker = setup.Build();
            tracker.RegisterFileStub(new Uri("file:///srv/users/jsmith"));

            // The path lies outside the jsmith stub. The single expected row shows the action
            // filed under /srv with its selection "Delete", and no separate row for the stub.
            tracker.RegisterFileAction("FileSystem", "/srv/shared/notes.txt", 10, 1, "Delete");

            var statistics = tracker.ManagementReportStatistics.Single();
            Assert.Equal("/srv", statistics.LocationPath);
            Assert.Equal("Delete", statistics.ActionSelection);
            Assert.Equal(1, statistics.TotalFiles);
        }

        #endregion

        #region IndexActionStatusReportFactory

        private static Index NewIndex(int id, int locationId, TaskStatus status, bool skimmed = true, string path = "file://server/share", int remoteAgentId = -1)
        {
            var index = IndexBuilder.BuildIndex(id, "index" + id);
            index.StartLocation = LocationBuilder.BuildLocation(locationId, new Uri(path), (int)RetrievalStatus.Completed, "FileSystem", remoteAgentId: remoteAgentId);
            var skim = TaskBuilder.BuildProcessHistory(TaskProcessType.Skim, Jan2019, Jan2019, ProcessStatus.Completed, 0, 0, 0, 0, 0, 0);
            var history = skimmed
                ? new[] { TaskBuilder.BuildTaskHistory(1, Jan2019, Jan2019, ProcessStatus.Completed, new[] { skim }, false, null, "tester") }
                : null;
            index.ScheduledTasks = new[] { TaskBuilder.Build(id, TaskType.ProcessIndex, status, null, 0, Jan2019, history) };
            return index;
        }

        private static IndexActionStatusReportFactory NewFactory(bool isMaster)
        {
            // IsMaster in the manifest is the only system setting the factory receives here.
            var repository = new Mock<ISystemInfoRepository>();
            repository.Setup(r => r.GetSystemManifest()).Returns(new Manifest { IsMaster = isMaster });
            return new IndexActionStatusReportFactory(repository.Object);
        }

        [Fact]
        public void ClassifyingARunningIndexIsReportedAsActive()
        {
            var running = NewIndex(1, 10, TaskStatus.Running);
            var idle = NewIndex(2, 20, TaskStatus.Completed);

            // The delegates supply indexes by id, then overlapping child indexes and overlapping
            // parent indexes for an id; both overlap delegates return nothing here.
            var report = NewFactory(false).CreateStatusReport(IndexAction.Classify, new[] { 1, 2 },
                (ids, _) => new[] { running, idle }.Where(i => ids.Contains(i.Id)), id => new Index[0], id => new Index[0]);

            Assert.Equal(new[] { running }, report.ActiveIndexes);
            Assert.Empty(report.UnskimmedIndexes);
            Assert.Empty(report.FailedIndexes);
        }

        [Theory]
        [InlineData(IndexAction.Add, "existing", false, "ExistingIndexLocations:10")]
        [InlineData(IndexAction.Add, "new", false, "OverlappingChildIndexes:3;OverlappingParentIndexes:4")]
        [InlineData(IndexAction.Delete, "paused", false, "ActiveIndexes:1")]
        [InlineData(IndexAction.Delete, "idle", false, "OverlappingParentIndexes:4")]
        [InlineData(IndexAction.Classify, "unskimmed", false, "UnskimmedIndexes:1")]
        [InlineData(IndexAction.Classify, "failed", false, "FailedIndexes:1")]
        [InlineData(IndexAction.Schedule, "imported", false, "ImportedIndexes:1")]
        [InlineData(IndexAction.ApplySecurity, "imported", false, "ImportedIndexes:1")]
        [InlineData(IndexAction.ScheduleIndexExport, "idle", true, "HasImported")]
        [InlineData(IndexAction.ScheduleIndexExport, "local", false, "LocalIndexes:1")]
        [InlineData(IndexAction.ScheduleIndexExport, "idle", false, "")]
        public void IndexActionsReportWhatStandsInTheirWay(IndexAction action, string state, bool isMaster, string expected)
        {
            Index selected;
            switch (state)
            {
                case "paused":
                    selected = NewIndex(1, 10, TaskStatus.Paused);
                    break;
                case "unskimmed":
                    selected = NewIndex(1, 10, TaskStatus.Completed, skimmed: false);
                    break;
                case "failed":
                    selected = NewIndex(1, 10, TaskStatus.Error);
                    break;
                case "imported":
                    selected = NewIndex(1, 10, TaskStatus.Completed, remoteAgentId: 5);
                    break;
                case "local":
                    selected = NewIndex(1, 10, TaskStatus.Completed, path: "file:///data/share");
                    break;
                default:
                    selected = NewIndex(1, 10, TaskStatus.Completed);
                    break;
            }
            // For "new" the only known index sits on location 20, so Add's locations 10 and 11 do
            // not match an existing index and only the overlaps are reported.
            var all = state == "new" ? new[] { NewIndex(2, 20, TaskStatus.Completed) } : new[] { selected };
            var child = NewIndex(3, 30, TaskStatus.Completed);
            var parent = NewIndex(4, 40, TaskStatus.Completed);
            // Add selects location ids, while every other action selects index ids.
            var selection = action == IndexAction.Add ? new[] { 10, 11 } : new[] { 1 };

            // A null id list returns every known index; otherwise the list is filtered by id.
            var report = NewFactory(isMaster).CreateStatusReport(action, selection,
                (ids, _) => ids == null ? all : all.Where(i => ids.Contains(i.Id)),
                id => new[] { child },
                id => new[] { parent });

            var found = new List<string>();
            if (report.HasImported) found.Add("HasImported");
            void Add(string name, IEnumerable<int> ids)
            {
                if (ids.Any()) found.Add(name + ":" + string.Join(",", ids));
            }
            Add("ExistingIndexLocations", report.ExistingIndexLocations.Select(l => l.ResourceId));
            Add("OverlappingChildIndexes", report.OverlappingChildIndexes.Select(i => i.Id));
            Add("OverlappingParentIndexes", report.OverlappingParentIndexes.Select(i => i.Id));
            Add("ActiveIndexes", report.ActiveIndexes.Select(i => i.Id));
            Add("UnskimmedIndexes", report.UnskimmedIndexes.Select(i => i.Id));
            Add("FailedIndexes", report.FailedIndexes.Select(i => i.Id));
            Add("LocalIndexes", report.LocalIndexes.Select(i => i.Id));
            Add("ImportedIndexes", report.ImportedIndexes.Select(i => i.Id));
            Assert.Equal(expected, string.Join(";", found));
        }

        [Fact]
        public void UnknownIndexActionIsRejected()
        {
            // IndexAction 0 names no action, so the factory must reject it and name bulkAction as
            // the parameter.
            var error = Assert.Throws<ArgumentException>(() => NewFactory(false).CreateStatusReport((IndexAction)0, new[] { 1 },
                (ids, _) => new Index[0], id => new Index[0], id => new Index[0]));
            Assert.Equal("bulkAction", error.ParamName);
        }

        #endregion
    }
}
