/*
 * Models a saved report: who created and last saved it, whether it is scoped to an area of
 * interest or to one start location, and the SavedViewConfiguration that holds its report type and
 * filters. Instances come only from the static factories, which either rebuild a view from a
 * stored DbSavedView or build a new one from a SavedViewDto for the current user. Both factories
 * check their input through Guard before building the Aoi or Location. Most query methods delegate
 * to Configuration and return false, null or an empty list when it is null, and hashing is handed
 * to SavedViewCacheHasher.
 */
namespace CydeTec.Model.Reporting.SavedViews
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using Actions;
    using Core;
    using CydeTec.Model.Data.DbModel;
    using CydeTec.Model.Data.Reporting;
    using Dto;
    using MetaData;
    using Topology;

    /// <summary>
    /// A type which uniquely identifies a configured report.
    /// </summary>
    [Serializable]
    public class SavedView
    {
        /// <summary>
        /// Internal, so code outside this assembly has to go through the Create factories.
        /// </summary>
        internal SavedView() { }

        public int Id { get; set; }
        public string Name { get; set; }
        public SavedViewConfiguration Configuration { get; set; }
        public AreaOfInterest Aoi { get; set; }
        public Location StartLocation { get; set; }
        /// <summary>
        /// Filled only by the DTO factory, with the current user's name; the database factory
        /// leaves it null.
        /// </summary>
        public string SecurityNames { get; set; }
        public string CreatedBy { get; set; }
        public string LastSavedBy { get; set; }
        public DateTime LastSavedDate { get; set; }
        public DateTime LastGeneratedDate { get; set; }
        public ReportCacheStatus CacheStatus { get; set; }
        public bool IsTemp { get; set; }

        /// <summary>
        /// Excluded from data-contract and XML serialization, so a serialized view carries no
        /// reviewer list; only the database factory fills it.
        /// </summary>
        [IgnoreDataMember, XmlIgnore]
        public IEnumerable<SavedViewReviewer> PermittedReviewers { get; set; }

        public bool PreCacheDataTable { get; set; }
        public bool IsAssigned { get; set; }
        public int TotalFiles { get; set; }

        /// <summary>
        /// Gets the <see cref="HashIdentifier"/> for this <see cref="SavedView"/>.
        /// </summary>
        /// <returns></returns>
        public HashIdentifier GetViewHash()
        {
            return SavedViewCacheHasher.GetViewHash(this);
        }

        public IEnumerable<Location> GetLocations()
        {
            // A start location takes precedence: when one is set, the result is just that location
            // and Aoi is ignored. Otherwise every location of Aoi is returned, which requires Aoi
            // to be non-null.
            if (StartLocation == null)
            {
                return Aoi.Locations.Values;
            }

            return new List<Location> {StartLocation};
        }

        /// <summary>
        /// Returns a value indicating where this savedview is based on an area of interest or location.
        /// </summary>
        /// <returns></returns>
        public bool IsAoiReport()
        {
            // An Aoi whose Id is 0 or less counts as no area of interest.
            return Aoi != null && Aoi.Id > 0;
        }

        public bool IsAoiMasterDuplicateReport()
        {
            // Looks at the duplicate master-selection strategy, not at the report scope, so a
            // location-scoped view can still return true here.
            return Configuration != null && Configuration.MasterStrategy != null && Configuration.MasterStrategy.Type == MasterSelectionStrategyType.AreaOfInterest;
        }

        /// <summary>
        /// Returns a value indicating where this savedview is for a metadata based report.
        /// </summary>
        /// <returns></returns>
        public bool IsCalculatedFieldReport()
        {
            return Configuration != null && Configuration.IsCalculatedFieldReport();
        }

        public bool HasCalculatedFieldFilter()
        {
            return Configuration != null && Configuration.HasCalculatedFieldFilter();
        }

        public bool HasFilters()
        {
            return Configuration != null && Configuration.HasFilters();
        }

        /// <summary>
        /// Gets the fields for this <see cref="SavedView"/>.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<int> GetFilteredFields()
        {
            // Unlike GetAssociatedFields, a missing configuration yields null rather than an empty
            // sequence.
            return Configuration == null ? null : Configuration.GetFilteredFields();
        }

        public IDictionary<string, RuleDataType> GetDataTableColumnHeaders()
        {
            return Configuration == null ? null : Configuration.GetDataTableColumnHeaders();
        }

        public IEnumerable<int> GetAssociatedFields()
        {
            if (Configuration != null) {
                return Configuration.GetAssociatedFields();
            }
            // An empty list when there is no configuration, so callers can enumerate without a
            // null check.
            return new List<int>();
        }

        /// <summary>
        /// Returns a value indicating if this <see cref="SavedView"/> has filter on Count Aggregated values.
        /// </summary>
        /// <returns></returns>
        public bool HasMatchedCount()
        {
            // Uses the same condition under which GetDataTableColumnHeaders adds the Matched File
            // Count and Matched Size columns: a Containers report with a date, file size or
            // metadata filter. Aggregate count or size filters alone do not count. Configuration
            // must be set here.
            return Configuration.ReportType.DataType == ReportDataType.Containers && HasFilters();
        }

        #region Static Factory Methods

        public static SavedView Create(int id, string name = null)
        {
            Guard.ArgumentNotGreaterThanZero(id, "id");
            // The id must be positive; the name is optional in the signature but is still passed
            // to Guard.
            Guard.ArgumentEmpty(name, "name");

            return new SavedView
            {
                Id = id,
                Name = name
            };
        }

        public static SavedView Create(DbSavedView db)
        {
            Guard.ArgumentNotGreaterThanZero(db.Id, "id");
            Guard.ArgumentNullOrEmpty(db.Name, "name");
            Guard.EitherOrArgumentsRequired(db.AoiId, db.LocationId, "aoiId", "locationId");
            Guard.ArgumentNullOrEmpty(db.CreatedBy, "createdBy");
            Guard.ArgumentNullOrEmpty(db.LastSavedBy, "lastSavedBy");
            Guard.ArgumentEmpty(db.LastSavedDate, "lastSavedDate");

            // Each scope is built only from an id above zero, so the one the row lacks stays null.
            var areaOfInterest = db.AoiId > 0
                ? AoiBuilder.Build(db.AoiId, db.AoiName, locations: db.AoiLocations)
                : null;

            var location = db.LocationId > 0
                ? LocationBuilder.BuildLocation(db.LocationId, db.LocationPath, db.ConnectorName)
                : null;

            // Configuration is rebuilt from the same row, and the reviewer list and cache status
            // are carried over as stored.
            var savedView = new SavedView
            {
                Id = db.Id,
                Name = db.Name,
                Configuration = SavedViewConfiguration.Create(db),
                Aoi = areaOfInterest,
                StartLocation = location,
                CreatedBy = db.CreatedBy,
                LastSavedBy = db.LastSavedBy,
                LastSavedDate = db.LastSavedDate,
                LastGeneratedDate = db.LastGeneratedDate,
                IsAssigned = db.IsAssigned,
                PermittedReviewers = db.Reviewers,
                CacheStatus = db.CacheStatus,
                PreCacheDataTable = db.PreCacheData,
                IsTemp = db.IsTemp,
                TotalFiles = db.TotalFiles
            };

            return savedView;
        }

        public static SavedView Create(SavedViewDto dto, string currentUser, bool ignoreFilter = false)
        {
            // Temporary views may arrive without a name because they are given a fresh GUID as
            // their name below.
            if (!dto.IsTemp)
            {
                Guard.ArgumentNullOrEmpty(dto.Name, "name");
            }
            Guard.ArgumentNullOrEmpty(currentUser, "currentUser");

            // A missing Aoi or StartLocation in the filter becomes -1, so the either-or guard sees
            // it as absent.
            int aoiId = dto.Filter.Aoi?.Id ?? -1;
            int locationId = dto.Filter.StartLocation?.Id ?? -1;

            Guard.EitherOrArgumentsRequired(aoiId, locationId, "aoiId", "locationId");

            var areaOfInterest = aoiId > 0
                ? AoiBuilder.Build(aoiId)
                : null;

            var location = locationId > 0
                ? LocationBuilder.BuildLocation(locationId)
                : null;

            // Id is taken from the DTO as is, without the positive check the other factories
            // apply. Configuration is built with the same ignoreFilter flag. Both timestamps are
            // UTC now, and the view starts as NotCached.
            var savedView = new SavedView
            {
                Id = dto.Id,
                Name = dto.IsTemp ? Guid.NewGuid().ToString() : dto.Name,
                Aoi = areaOfInterest,
                StartLocation = location,
                Configuration = SavedViewConfiguration.Create(dto, currentUser, ignoreFilter),
                CreatedBy = currentUser,
                LastSavedBy = currentUser,
                LastSavedDate = DateTime.UtcNow,
                LastGeneratedDate = DateTime.UtcNow,
                SecurityNames = string.IsNullOrEmpty(currentUser) ? string.Empty : currentUser,
                IsTemp = dto.IsTemp,
                CacheStatus = ReportCacheStatus.NotCached,
                PreCacheDataTable = dto.PreCacheDataTable
            };
            return savedView;
        }

        #endregion
    }
}
