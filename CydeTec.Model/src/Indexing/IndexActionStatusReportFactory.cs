using System;
using System.Collections.Generic;
using System.Linq;

using CydeTec.Model.Topology;

using CydeTec.Core;

using CydeTec.Model.Data.SystemInfo;
using CydeTec.Model.Scheduling;

namespace CydeTec.Model.Indexing
{
	/// <summary>
	/// The Index Action Status Report Factory is responsible to help build up a report about a requested index action.
	/// It will also take into consideration the impact of an index action on related indexes in order to alert users to issues.
	/// </summary>
	public class IndexActionStatusReportFactory : IIndexActionStatusReportFactory
	{


		private readonly ISystemInfoRepository _systemInfoRepository;
		/// <summary>
		/// Loaded on first use and then reused for the life of this factory, so a factory kept
		/// across requests keeps reporting the first manifest it read.
		/// </summary>
		private SystemInfo.Manifest _systemManifest;

		public IndexActionStatusReportFactory(ISystemInfoRepository systemInfoRepository)
		{
			Guard.NotNull(() => systemInfoRepository, systemInfoRepository);
			_systemInfoRepository = systemInfoRepository;
		}

		#region Index Action Status Reports

		/// <summary>
		/// Creates the status report for the specified bulk index action with the given indexes.
		/// </summary>
		/// <param name="bulkAction">The bulk action.</param>
		/// <param name="indexOrLocationIds">The indexes or locations selected for this bulk action.</param>
		/// <param name="getIndexes">A get scheduled indexes delegate.</param>
		/// <param name="getByLocation">A get all indexes for a given start location delegate.</param>
		/// <param name="getParentsByLocation">A get all parent indexes (for the given location) delegate.</param>
		/// <exception cref="ArgumentException">If the configuration action is not one of the bulk actions.</exception>
		public IndexActionStatusReport CreateStatusReport(IndexAction bulkAction,
																							IEnumerable<int> indexOrLocationIds,														
																							Func<IEnumerable<int>, bool, IEnumerable<Index>> getIndexes,
																							Func<int, IEnumerable<Index>> getByLocation,
																							Func<int, IEnumerable<Index>> getParentsByLocation)
		{

			// Add selects locations that have no index yet, so it loads every index (null ids) to
			// find clashes; the other actions load only the selected indexes.
			var indexes = bulkAction != IndexAction.Add
												? getIndexes(indexOrLocationIds, true).ToList()
												: getIndexes(null, true).ToList();

			switch (bulkAction)
			{
				case IndexAction.Add:
					return CreateAddStatusReport(indexes, indexOrLocationIds.ToList(), getByLocation, getParentsByLocation);

				case IndexAction.Delete:
					// Delete checks parents by each selected index's start location, not by the
					// ids that were passed in.
					var startLocationIds = indexes.Select(i => i.StartLocation.ResourceId).ToList();
					return CreateDeleteStatusReport(indexes, startLocationIds, getParentsByLocation);

				case IndexAction.Classify:
					return CreateClassifyStatusReport(indexes);

				case IndexAction.ScheduleIndexExport:
					return CreateScheduleExportStatusReport(indexes);

				case IndexAction.Schedule:
					return CreateScheduleStatusReport(indexes);

				case IndexAction.ApplySecurity:
				case IndexAction.ApplyTemplate:
					return CreateNotImportedStatusReport(indexes);

				default:
					throw new ArgumentException(string.Format("Invalid Bulk Index Action Type {0}", bulkAction), "bulkAction");
			}
		}

		/// <summary>
		/// Creates the delete status report.
		/// </summary>
		/// <param name="indexes">The index(es).</param>
		/// <param name="locationIds">The node ids.</param>
		/// <param name="getParentsByLocation">Get parent locations</param>
		/// <returns></returns>
		private IndexActionStatusReport CreateDeleteStatusReport(IEnumerable<Index> indexes, IEnumerable<int> locationIds,
																												Func<int, IEnumerable<Index>> getParentsByLocation)
		{
			var statusReport = new IndexActionStatusReport();

			// An active index ends the report early, so related parents are only reported when
			// nothing selected is running.
			if (VerifyActiveIndexes(indexes, statusReport)) return statusReport;

			VerifyDeleteRelatedIndexes(locationIds, statusReport, getParentsByLocation);

			return statusReport;
		}

		/// <summary>
		/// Creates the add status report.
		/// </summary>
		/// <param name="indexes">The indexes currently in the database.</param>
		/// <param name="locationIds">The selected locations to add.</param>
		/// <param name="getByLocation">Get locations by location</param>
		/// <param name="getParentsByLocation">Get parent locations</param>
		/// <returns></returns>
		private IndexActionStatusReport CreateAddStatusReport(IEnumerable<Index> indexes, ICollection<int> locationIds,
																											Func<int, IEnumerable<Index>> getByLocation,
																											Func<int, IEnumerable<Index>> getParentsByLocation)
		{
			var statusReport = new IndexActionStatusReport();

			// If any selected location already has an index, the overlap checks are skipped and
			// only the existing locations are reported.
			if (VerifyExistingIndexes(locationIds, indexes, statusReport)) return statusReport;

			VerifyAddRelatedIndexes(locationIds, statusReport, getByLocation, getParentsByLocation);

			return statusReport;
		}


		/// <summary>
		/// Creates the classify status report. 
		/// </summary>
		/// <param name="indexes">The indexes.</param>
		/// <returns></returns>
		private static IndexActionStatusReport CreateClassifyStatusReport(ICollection<Index> indexes)
		{
			var statusReport = new IndexActionStatusReport();

			// The checks run in order and stop at the first that finds something, so the report
			// holds at most one warning list per kind, with FailedIndexes only filled when nothing
			// earlier matched.
			if (VerifyActiveIndexes(indexes, statusReport)) return statusReport;
			if (VerifyUnskimmedIndexes(indexes, statusReport)) return statusReport;
			VerifyFailedIndexes(indexes, statusReport);

			return statusReport;
		}

		/// <summary>
		/// Creates the schedule status report.
		/// </summary>
		/// <param name="indexes">The indexes.</param>
		/// <returns></returns>
		private IndexActionStatusReport CreateScheduleStatusReport(ICollection<Index> indexes)
		{
			var statusReport = new IndexActionStatusReport();

			if (VerifyActiveIndexes(indexes, statusReport)) return statusReport;

			VerifyImportedIndexes(indexes, statusReport);

			return statusReport;
		}

		private IndexActionStatusReport CreateScheduleExportStatusReport(ICollection<Index> indexes)
		{
			// When the manifest is master the export is refused before any index is examined, so
			// none of the per-index lists are filled.
			var statusReport = new IndexActionStatusReport{ HasImported = HasImported() };				

			if (statusReport.HasImported) return statusReport;
			// Order matters: imported, active, unskimmed and local each end the report, and failed
			// indexes are only checked when all of these come back empty.
			if (VerifyImportedIndexes(indexes, statusReport)) return statusReport;
			if (VerifyActiveIndexes(indexes, statusReport)) return statusReport;
			if (VerifyUnskimmedIndexes(indexes, statusReport)) return statusReport;
			if (VerifyLocalIndexes(indexes, statusReport)) return statusReport;
			VerifyFailedIndexes(indexes, statusReport);

			return statusReport;
		}

		private static IndexActionStatusReport CreateNotImportedStatusReport(IEnumerable<Index> indexes)
		{
			var statusReport = new IndexActionStatusReport();

			VerifyImportedIndexes(indexes, statusReport);

			return statusReport;
		}

		#endregion

		#region Statusreport Helpers

		/// <summary>
		/// Determines whether the system manifest is marked as master.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the system manifest is the master; otherwise, <c>false</c>.
		/// </returns>
		private bool HasImported()
		{
			// HasImported is true when the manifest is master; the name does not follow the value.
			return GetManifest().IsMaster;
		}

		private SystemInfo.Manifest GetManifest()
		{
			// Reads the repository at most once per factory; a null manifest is read again on the
			// next call.
			return _systemManifest ?? (_systemManifest = _systemInfoRepository.GetSystemManifest());
		}

		/// <summary>
		/// Verifies the existing indexes.
		/// </summary>
		/// <param name="locationIds">The location ids.</param>
		/// <param name="allIndexes">All the indexes.</param>
		/// <param name="statusReport">The status report.</param>
		/// <returns><code>True</code> if the selected node(s) already has indexes</returns>
		private static bool VerifyExistingIndexes(IEnumerable<int> locationIds, IEnumerable<Index> allIndexes, IndexActionStatusReport statusReport)
		{
			// Compares the selected location ids with each index's start location id; an index
			// whose StartLocation is null throws here.
			var existing = allIndexes.Where(i => locationIds.Contains(i.StartLocation.ResourceId)).ToList();
			if (existing.Any()) statusReport.ExistingIndexLocations = existing.Select(i => i.StartLocation);

			// Relies on ExistingIndexLocations holding a non-null default when nothing matched,
			// since it is only assigned when a match exists.
			return statusReport.ExistingIndexLocations.Any();
		}

		/// <summary>
		/// Verifies the add related indexes.
		/// </summary>
		/// <param name="locationIds">the selected location id to add.</param>
		/// <param name="statusReport">The status report.</param>
		/// <param name="getByLocation">Get locations by location</param>
		/// <param name="getParentsByLocation">Get parent locations</param>
		private void VerifyAddRelatedIndexes(IEnumerable<int> locationIds, IndexActionStatusReport statusReport, 
																	Func<int, IEnumerable<Index>> getByLocation, Func<int, IEnumerable<Index>> getParentsByLocation)
		{
			var overlappingChildren = new List<Index>();
			var parentIndexes = new List<Index>();

			foreach (var locationId in locationIds)
			{
				// Children and parents are gathered for every selected location, so one index can
				// show up many times before the de-duplication below.
				overlappingChildren.AddRange(getByLocation(locationId));
				parentIndexes.AddRange(getParentsByLocation(locationId));				
			}

			// Keeps the first index per Id; the result is lazy and the query runs again each time
			// the report property is enumerated.
			statusReport.OverlappingChildIndexes = overlappingChildren.GroupBy(i => i.Id).Select(grp => grp.First());
			statusReport.OverlappingParentIndexes = parentIndexes.GroupBy(i => i.Id).Select(grp => grp.First());			
		}

		/// <summary>
		/// Verifies the delete related indexes.
		/// </summary>
		/// <param name="locationIds">the location ids delete.</param>
		/// <param name="statusReport">The status report.</param>
		/// <param name="getParentsByLocation">Get parent locations</param>
		private void VerifyDeleteRelatedIndexes(IEnumerable<int> locationIds, IndexActionStatusReport statusReport, Func<int, IEnumerable<Index>> getParentsByLocation)
		{
			var parentIndexes = new List<Index>();

			foreach (var locationId in locationIds)
			{				
				parentIndexes.AddRange(getParentsByLocation(locationId));				
			}

			statusReport.OverlappingParentIndexes = parentIndexes.GroupBy(i => i.Id).Select(grp => grp.First());
		}

		/// <summary>
		/// Verifies the active indexes.
		/// </summary>
		/// <param name="indexes">The indexes.</param>
		/// <param name="statusReport">The status report.</param>
		/// <returns><code>True</code> if any of the selected index is active</returns>
		private static bool VerifyActiveIndexes(IEnumerable<Index> indexes, IndexActionStatusReport statusReport)
		{
			var activeIndexes = new List<Index>();

			// An index counts as active when any of its tasks has a status at or below Paused, so
			// paused tasks also block the action; indexes with no tasks never count.
			foreach (var index in from index in indexes where index.ScheduledTasks != null && index.ScheduledTasks.Any() where index.ScheduledTasks.Any(task => task.Status <= TaskStatus.Paused) select index)
			{
				activeIndexes.Add(index);
			}
			statusReport.ActiveIndexes = activeIndexes;

			return statusReport.ActiveIndexes.Any();
		}

		/// <summary>
		/// Verifies the failed indexes.
		/// </summary>
		/// <param name="indexes">The index(es).</param>
		/// <param name="statusReport">The status report.</param>
		private static void VerifyFailedIndexes(IEnumerable<Index> indexes, IndexActionStatusReport statusReport)
		{
			var failedIndexes = new List<Index>();

			foreach (var index in indexes)
			{
				// The last executed task is the one with the latest LastScheduleRunDate; indexes
				// with no tasks are never reported as failed.
				var lastTask = index.GetLastExecutedTask();
				if (lastTask == null) continue;

				var process = lastTask.GetProcess();

				// && binds tighter than ||, so this is Error status, or a process that exists and
				// has not completed.
				if (lastTask.Status == TaskStatus.Error || process != null && process.ProcessStatus != ProcessStatus.Completed)
				{
					failedIndexes.Add(index);
				}
			}

			statusReport.FailedIndexes = failedIndexes;
		}

		/// <summary>
		/// Verifies the unskimmed indexes.
		/// </summary>
		/// <param name="indexes">The index(es).</param>
		/// <param name="statusReport">The status report.</param>
		/// <returns><code>True</code> if any of the selected indexes has not been skimmed</returns>
		private static bool VerifyUnskimmedIndexes(IEnumerable<Index> indexes, IndexActionStatusReport statusReport)
		{
			// Imported indexes are exempt, and an index counts as skimmed when either the skim or
			// the analysis step is complete.
			statusReport.UnskimmedIndexes = indexes.Where(index => !index.IsImported() && !index.IsSkimmed() && !index.IsAnalysed()).ToList();

			return statusReport.UnskimmedIndexes.Any();
		}

		/// <summary>
		/// Verifies the local indexes.
		/// </summary>
		/// <param name="indexes">The index(es).</param>
		/// <param name="statusReport">The status report.</param>
		/// <returns><code>True</code> if any of the selected indexes is local</returns>
		private static bool VerifyLocalIndexes(IEnumerable<Index> indexes, IndexActionStatusReport statusReport)
		{
			// Throws if a selected index has no StartLocation, unlike IsImported which allows
			// null.
			statusReport.LocalIndexes = indexes.Where(index => index.IsLocal()).ToList();
			return statusReport.LocalIndexes.Any();
		}

		/// <summary>
		/// Verifies the imported indexes.
		/// </summary>
		/// <param name="indexes">The index(es).</param>
		/// <param name="statusReport">The status report.</param>
		/// <returns><code>True</code> if any of the selected indexes is imported</returns>
		private static bool VerifyImportedIndexes(IEnumerable<Index> indexes, IndexActionStatusReport statusReport)
		{
			statusReport.ImportedIndexes = indexes.Where(i => i.IsImported()).ToList();
			return statusReport.ImportedIndexes.Any();
		}

		#endregion
	}
}
