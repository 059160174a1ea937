/*
 * Full saved view row. It inherits the report type and configuration fields through
 * DbSavedViewConfiguration, then adds the area of interest and location it covers, who created and
 * last saved it, when it was saved and generated, its reviewers, and its cache and file totals.
 */
using System;
using System.Collections.Generic;
using CydeTec.Model.Reporting;
using CydeTec.Model.Reporting.SavedViews;
using CydeTec.Model.Topology;

namespace CydeTec.Model.Data.DbModel
{
    public class DbSavedView : DbSavedViewConfiguration
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// AoiId, AoiName and AoiLocations describe one area of interest together.
        /// </summary>
        public int AoiId { get; set; }
        public string AoiName { get; set; }
        public IEnumerable<Location> AoiLocations { get; set; }
        public int LocationId { get; set; }
        public Uri LocationPath { get; set; }
        public string ConnectorName { get; set; }
        public string CreatedBy { get; set; }
        public string LastSavedBy { get; set; }
        public DateTime LastSavedDate { get; set; }
        public DateTime LastGeneratedDate { get; set; }
        public bool IsAssigned { get; set; }
        /// <summary>
        /// The class does not initialise this list, so it stays null until it is assigned.
        /// </summary>
        public List<SavedViewReviewer> Reviewers { get; set; }
        public bool IsTemp { get; set; }
        public ReportCacheStatus CacheStatus { get; set; }
        public int TotalFiles { get; set; }
        public bool PreCacheData { get; set; }

    }
}
