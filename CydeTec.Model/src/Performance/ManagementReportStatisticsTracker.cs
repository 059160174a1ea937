using CydeTec.ConnectorsFramework;
using CydeTec.Model.Scheduling;
using CydeTec.Model.Topology;
using CydeTec.Model.Services.ConnectorFramework;
using CydeTec.Model.Services.StorageTiering;
using CydeTec.Model.Services.Topology;
using CydeTec.Model.StorageTiering;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CydeTec.Model.Performance
{
    /// <summary>
    /// Utility class for containing and tracking statistics about a management report and the history
    /// of file actions that necessitated further generation of management report instances.
    /// 
    /// NOTE: File actions get aggregated for a management report stub's statistics only when there is
    /// a corresponding management report stub in the cache for the associated file action.
    /// 
    /// Use case example:
    /// MR has a target location of \\FILESERVER\Users\jsmith
    /// File actions have been performed against:
    /// \\FILESERVER\Users\jsmith\Desktop\2014\SuperSecretStuff.xslx - actions were aggregated under the management report
    /// \\FILESERVER\Users\jsmith\Documents\2015\MyTaxReturn.pdf - actions were aggregated under the management report
    /// 
    /// Another management report was generated later (whether to capture reporting statistics of different file types or
    /// because a different management report job ran against the same location) against location \\FILESERVER\Users\jsmith\Documents
    /// When this management report is initialized, there will be two management report instances in the cache for the same base location:
    /// location \\FILESERVER\Users\jsmith has a management report stub and similarly so for location \\FILESERVER\Users\jsmith\Documents.
    /// Note that the location prefix also includes the HOSTNAME here as well.
    /// 
    /// Subsequent file actions against \\FILESERVER\Users\jsmith\Desktop\2014\SuperSecretStuff.xslx would be aggregated under the 
    /// management report stub for location \\FILESERVER\USERS\jsmith
    /// Subsequent file actions against \\FILESERVER\Users\jsmith\Documents\2015\MyTaxReturn.pdf would be aggregated under the 
    /// management report stub for location \\FILESERVER\USERS\jsmith\Documents
    /// </summary>
    public class ManagementReportStatisticsTracker : IManagementReportStatisticsTracker
    {
        private readonly IConnectorService _connectorService;
        private readonly ITopologyService _topologyService;
        private readonly IStorageTierService _storageTierService;

        /// <summary>
        /// Statistics registered with no action selection go under this key.
        /// </summary>
        private readonly string _defaultActionKey = string.Empty;
        private readonly string _defaultStorageTier;
        private readonly decimal? _defaultStorageTierCost;

        /// <summary>
        /// This dictionary indexes management reporting statistics by
        /// - location (Uri, normalized)
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, ManagementReportLocationStatistics>> _managementReportStatisticsCache =
            new Dictionary<string, Dictionary<string, ManagementReportLocationStatistics>>();

        public ManagementReportStatisticsTracker(IConnectorService connectorService, ITopologyService topologyService, IStorageTierService storageTierService)
        {
            _connectorService = connectorService;
            _topologyService = topologyService;
            _storageTierService = storageTierService;
            // Called once here; with no default tier, the default name and cost stay null.
            StorageTier storageTiertDefault = _storageTierService.Get().FirstOrDefault(t => t.IsDefault);
            if (storageTiertDefault != null)
            {
                _defaultStorageTier = storageTiertDefault.Name;
                _defaultStorageTierCost = storageTiertDefault.ItemCost;
            }
        }

        public string ReportType { get; set; }
        public ManagementReportEvent MrdEvent { get; set; }

        /// <summary>
        /// 'flat list' of management report statistics that were tracked based upon additional file stubs and file actions that were requested.
        /// </summary>
        public IEnumerable<ManagementReportLocationStatistics> ManagementReportStatistics
        {
            get
            {
                foreach (Dictionary<string, ManagementReportLocationStatistics> reportStatisticsByLocation in _managementReportStatisticsCache.Values)
                {
                    foreach (ManagementReportLocationStatistics managementReportLocationStatistics in reportStatisticsByLocation.Values)
                    {
                        // Skips default-action entries that have no files, such as stubs
                        // registered without reading current statistics.
                        if (managementReportLocationStatistics.ActionSelection != _defaultActionKey || managementReportLocationStatistics.TotalFiles != 0)
                        {
                            yield return managementReportLocationStatistics;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Register an additional file stub against an existing management report stub.  This file stub can be tracked for further statistics as file actions occur against it.
        /// 
        /// NOTE: file stubs will also be tracked against sub-locations under the parent management report stub.
        /// For example:
        /// management report stub registered against a location: \\FILESERVER\FileActionsRecord\BuzzLightyear\Tracking\
        /// file stub registered for file: \\FILESERVER\FileActionsRecord\BuzzLightyear\Tracking\secretinfo.txt (i.e. this file is located under the mr location)
        /// 
        /// the file stub for secretinfo.txt will be tracked under the statistics for the management report stub (against location \\FILESERVER\FileActionsRecord\)
        /// </summary>
        /// <param name="location">location of the file stub to track for statistics</param>
        /// <param name="readCurrentStatistics">indicates whether the file stub stastistics should be obtained from topology service,
        /// that is whether to count the file's number of files and file size towards the total count of files and size of the file path</param>
        public void RegisterFileStub(Uri location, bool readCurrentStatistics = false, string actionSelection = null)
        {
            // determine starting point for file stub.
            // any ancestor location that currently contains a stub will be 
            // the 'base' for the statistics being tracked.
            var rootStub = _topologyService.GetContainer(location.AbsoluteUri);


            // if "current" statistics were to be read start with the current size and file count of the file stub.
            int numberOfFilesToBeRegistered;
            long fileSizeToBeRegistered;
            // A path of "/" means a host root, which is expanded into one registration per
            // storage-tier child location.
            if (location.AbsolutePath == "/")
            {
                // if this is a "root" location, fetch statistics from the locations at the storage tier level
                foreach (var tierLocation in _topologyService.GetChildLocationsByStorageTier(rootStub.Id))
                {
                    numberOfFilesToBeRegistered = readCurrentStatistics ? tierLocation.NumberOfFiles : 0;
                    fileSizeToBeRegistered = readCurrentStatistics ? tierLocation.Size : 0L;

                    // record file stub for individual resource
                    RegisterFileStubInternal(tierLocation.Id, tierLocation.StorageTier?.Id, tierLocation.Connector,
                                             tierLocation.Path, numberOfFilesToBeRegistered, fileSizeToBeRegistered, actionSelection, true);
                }
            }
            else
            {
                // Without readCurrentStatistics the stub is registered with zero counts, so only
                // later actions add to it.
                numberOfFilesToBeRegistered = readCurrentStatistics ? rootStub.NumberOfFiles : 0;
                fileSizeToBeRegistered = readCurrentStatistics ? rootStub.Size : 0L;
                // record file stub for individual resource
                RegisterFileStubInternal(rootStub.Id, rootStub.StorageTier?.Id, rootStub.Connector, location, 
                                          numberOfFilesToBeRegistered, fileSizeToBeRegistered, 
                                          actionSelection, true);
            }
        }

        private void RegisterFileStubInternal(int resourceId, int? localStorageTierId, string connectorName, Uri location, 
                                              int numberOfFiles, long fileSize,
                                              string actionSelection = null, bool selectedValue = true)
        {
            // find an existing connector instance of the specified type
            IConnector connector = _connectorService.GetConnector(connectorName);

            // calculate the relevant key based upon the Location (with which the stubs are initialized to
            string locationPath = connector.PathUtils.NormalizePath(location.AbsoluteUri).AbsoluteUri;
            string selectedActionValue = actionSelection ?? _defaultActionKey;

            // Resolve storage tier information 
            string storageTier = _defaultStorageTier;
            decimal? storageTierCost = _defaultStorageTierCost;
            // The resource's own tier is used first, then the nearest ancestor tier, then the
            // tracker's default.
            int? storageTierId = ResolveSpecificStorageTierId(resourceId, localStorageTierId);
            if (storageTierId != null)
            {
                var tier = _storageTierService.GetById(storageTierId.Value);
                storageTier = tier.Name;
                storageTierCost = tier.ItemCost;
            }

            // ensure that a dictionary exists for this manage report stub
            if (!_managementReportStatisticsCache.ContainsKey(locationPath))
                _managementReportStatisticsCache.Add(locationPath,
                    new Dictionary<string, ManagementReportLocationStatistics>());

            // Create the action-type based entry as well for this location
            var dictForTrackingStatisticsByAction = _managementReportStatisticsCache[locationPath];
            if (!dictForTrackingStatisticsByAction.ContainsKey(selectedActionValue))
                dictForTrackingStatisticsByAction.Add(selectedActionValue, ManagementReportLocationStatisticsBuilder.BuildManagementStatisticsRecord(MrdEvent, connectorName, resourceId, connector.PathUtils.GetDisplay(locationPath), location.Host, 0, 0L, storageTier, storageTierCost, ReportType, selectedActionValue, selectedValue));

            dictForTrackingStatisticsByAction[selectedActionValue].TotalFiles += numberOfFiles;
            dictForTrackingStatisticsByAction[selectedActionValue].TotalSize += fileSize;
        }

        private int? ResolveSpecificStorageTierId(int resourceId, int? localStorageTierId)
        {
            int? storageTierId = localStorageTierId;
            // Resolve storage tier
            if (localStorageTierId == null)
            {
                // Ancestors are reversed so the nearest tiered ancestor wins.
                var ancestors = _topologyService.GetAncestorIds(resourceId);
                if (ancestors.Any())
                {
                    // get first ancestor that has storage tier and let data segregation worry about if it's available on the ancestors list or not
                    foreach (var resource in _topologyService.GetContainers(ancestors.Reverse()))
                    {
                        if (resource.StorageTier != null)
                        {
                            storageTierId = resource.StorageTier.Id;
                            break;
                        }
                    }
                }
            }

            return storageTierId;
        }

        /// <summary>
        /// Register a file "action" against a management report stub and track statistics for this action.
        /// </summary>
        /// <param name="location">location revlant to the aciton being recorded</param>
        /// <param name="fileSize">file size of the file being affected by the action</param>
        /// <param name="fileCount">number of files being affected by the action</param>
        public void RegisterFileAction(string connectorName, string locationPath, long fileSize, int fileCount = 1,
                                       string actionSelection = null, bool selectedValue = true)
        {
            // find an existing connector instance of the specified type
            IConnector connector = _connectorService.GetConnector(connectorName);

            // Find an existing file stub registered against this management report instance for the supplied file location.
            // NOTE: if file stubs differ by tier, it is possible that in rare circumstances, various "local" sets of 
            // statistics in management report statistics entity will be unable to be updated.
            // This is an acceptable scenario as a tradeoff since uniquely registering stubs 
            // for local storage tier determination is a costly operation
            var managementReportForLocation = GetManagementReportingStubForLocation(locationPath, connector);

            // If no container resolves, the action is dropped without error.
            if (managementReportForLocation != null)
            {
                int? id = managementReportForLocation.StorageTier?.Id;
                // Counts are added to the stub's own path key, not the file's path, so every file
                // under a stub aggregates into one entry.
                RegisterFileStubInternal(managementReportForLocation.Id, id, managementReportForLocation.Connector,
                                         managementReportForLocation.Path, fileCount, fileSize, actionSelection, selectedValue);
            }
        }

        /// <summary>
        /// Register a file "action" against a management report stub and track statistics for this action.
        /// </summary>
        /// <param name="location">location revlant to the aciton being recorded</param>
        /// <param name="fileSize">file size of the file being affected by the action</param>
        /// <param name="fileCount">number of files being affected by the action</param>
        public void RegisterFileAction(string locationPath, long fileSize, int fileCount = 1,
                                       string actionSelection = null, bool selectedValue = true)
        {
            // locate ancestor locations of the file.  the one found locally to the file action should be used for matching
            var stub = _topologyService.GetContainer(locationPath);
            if (stub == null)
                return;
            // find an existing connector instance of the specified type
            IConnector connector = _connectorService.GetConnectorForContainer(stub.Id);

            // Resolves the connector from the file's container and then uses the
            // connector-specific overload.
            RegisterFileAction(connector.Name, locationPath, fileSize, fileCount, actionSelection, selectedValue);
        }

        /// <summary>
        /// Find the appropriate Management Report stub based upon an ancestor of the location based upon
        /// how the stubs were initialized.
        /// </summary>
        /// <param name="location">location to test</param>
        /// <param name="connector">connector of interest (needed so we can modify the working location)</param>
        /// <returns></returns>
        private Container GetManagementReportingStubForLocation(string location, IConnector connector)
        {
            var ancestorLocations = connector.PathUtils.GetParents(location).ToList();
            // add in the current location
            ancestorLocations.Add(location);
            // Reversed so the search runs from the file itself up toward the root.
            ancestorLocations.Reverse();

            string acestorMatchedKey = null;

            // loop through all locations in order starting with most specific
            foreach (var ancestorLocation in ancestorLocations)
            {
                var normalizedLocationString = connector.PathUtils.NormalizePath(ancestorLocation).AbsoluteUri;
                if (_managementReportStatisticsCache.ContainsKey(normalizedLocationString))
                {
                    acestorMatchedKey = normalizedLocationString;
                    break;
                }
            }

            // use the second to last ancestor location found if not found in list.
            if (acestorMatchedKey == null)
            {
                // With no registered ancestor, the second-to-last entry after reversal is the
                // ancestor just below the top root. For example, ancestors [share, dir, file] fall
                // back to dir.
                var pathForRoot = ancestorLocations.Count() >= 2
                    ? ancestorLocations.ElementAt(ancestorLocations.Count() - 2)
                    : location;
                acestorMatchedKey = connector.PathUtils.NormalizePath(pathForRoot).AbsoluteUri;
            }

            // locate the management report stub among the ancestor locations
            return
                _topologyService.GetContainer(acestorMatchedKey);
        }
    }

    internal class ActionStatistics
    {
        internal ActionStatistics()
        {
            Count = 0;
            TotalRunningTime = TimeSpan.Zero;
        }

        internal string Action { get; set; }
        internal int Count { get; private set; }
        internal TimeSpan TotalRunningTime { get; private set; }

        internal TimeSpan GetAverageRunningTime()
        {
            // Dividing by zero as a float gives NaN or infinity before the cast to long, so the
            // result is not meaningful when Count is 0.
            return new TimeSpan((long) (TotalRunningTime.Ticks/(float) Count));
        }

        internal void AddRunningTime(TimeSpan runningTime)
        {
            TotalRunningTime += runningTime;
            ++Count;
        }
    }
}
