/*
 * Holds the report type and every filter of a saved view, and derives from them the report name, a
 * readable description, data-table column headers and the metadata field ids involved. A filter
 * counts as active by its values rather than by a flag: a date range needs a DateType and a date
 * past DateTime.MinValue, size and count ranges need a value above zero, and the metadata filter
 * needs more than one character. The metadata filter is a comma-separated string of field-id and
 * value pairs, parsed lazily into _parsedMetadataFilter. One factory copies a stored row; the
 * other parses and cross-checks the string filters of a SavedViewDto, then names the configuration
 * with GetReportName.
 */
namespace CydeTec.Model.Reporting.SavedViews
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Actions;
    using Core;
    using Core.StringUtils;
    using CydeTec.Model.Data.DbModel;
    using CydeTec.Model.Data.Reporting;
    using Dto;
    using MetaData;
    using FieldDefinition = CydeTec.Model.Reporting.FieldDefinition;

    [Serializable]
    public class SavedViewConfiguration
    {
        /// <summary>
        /// Cache for ParseMetadataFilter: maps each field id to the value ids given for it, and
        /// stays null until a parse succeeds.
        /// </summary>
        private IDictionary<int, ICollection<int>> _parsedMetadataFilter;
        /// <summary>
        /// Always added to the column headers, on top of the report type's own columns.
        /// </summary>
        private readonly string[] _defaultColumnHeaders = {"File Count", "Size (bytes)"};


        internal SavedViewConfiguration() { }

        public int Id { get; set; }

        public string Name { get; set; }

        public ReportType ReportType { get; set; }

        public string DateType { get; set; }

        public DateTime MinDateValue { get; set; }

        public DateTime MaxDateValue { get; set; }

        public double MinFileSizeValue { get; set; }

        public double MaxFileSizeValue { get; set; }

        /// <summary>
        /// Multiplier that turns MinFileSizeValue and MaxFileSizeValue into bytes; SizeMetric does
        /// the same for the aggregate size bounds.
        /// </summary>
        public long FileSizeMetric { get; set; }

        public string MetadataFilter { get; set; }

        public int MinCountValue { get; set; }

        public int MaxCountValue { get; set; }

        public double MinSizeValue { get; set; }

        public double MaxSizeValue { get; set; }

        public long SizeMetric { get; set; }

        public string AggregationMode { get; set; }

        public FieldDefinition MetadataField { get; set; }

        public string OrderBy { get; set; }

        public MasterSelectionStrategy MasterStrategy { get; set; }

        public bool IncludeNoValueResults { get; set; }

        public HeatScaleType HeatScaleType { get; set; }

        public int Depth { get; set; }
        public string CreatedBy { get; set; }
        public string LastSavedBy { get; set; }
        public DateTime LastSavedDate { get; set; }
        public bool IsSnapshot { get; set; }

        #region Methods

        public HashIdentifier GetConfigurationHash()
        {
            return SavedViewCacheHasher.GetConfigurationHash(this);
        }

        /// <summary>
        /// The name form depends on the report's data type, and the filter summary is appended to
        /// every form. For duplicate reports, MasterStrategy is written through its string
        /// conversion.
        /// </summary>
        public string GetReportName()
        {
            string filterOptions = GetFilterSummary();
            if (ReportType.DataType == ReportDataType.CalculatedFields)
            {
                return $"{MetadataField.Name} {ReportType.Name} Report{filterOptions}";
            }
            if (ReportType.DataType == ReportDataType.ExactDuplicates || ReportType.DataType == ReportDataType.ContentDuplicates)
            {
                return $"{ReportType.Name} Report - Master Strategy: {MasterStrategy}{filterOptions}";
            }
            // Container reports get their own name only when a filter is active; with only a date
            // filter, for example, the name is Container Heat Report (Date filter(s) applied).
            if (ReportType.DataType == ReportDataType.Containers && !string.IsNullOrEmpty(filterOptions))
            {
                return $"Container Heat Report{filterOptions}";
            }
            return $"{ReportType.Name} Report{filterOptions}";
        }

        /// <summary>
        /// Unlike HasFilters, this summary also lists the aggregate count and size filters.
        /// </summary>
        private string GetFilterSummary()
        {
            bool dateFilter = HasDateFilter();
            bool fileSizeFilter = HasFileSizeFilter();
            bool calculatedFieldFilter = HasCalculatedFieldFilter();
            bool aggregateCountFilter = HasCountAggregateFilter();
            bool aggregateSizeFilter = HasSizeAggregateFilter();

            // Names are joined with commas in a fixed order; a date and a metadata filter give "
            // (Date, Metadata filter(s) applied)", with the leading space included.
            if (dateFilter || fileSizeFilter || calculatedFieldFilter || aggregateCountFilter || aggregateSizeFilter)
            {
                StringBuilder filterBuffer = new StringBuilder();
                AppendFilter(filterBuffer, dateFilter, "Date");
                AppendFilter(filterBuffer, fileSizeFilter, "File Size");
                AppendFilter(filterBuffer, calculatedFieldFilter, "Metadata");
                AppendFilter(filterBuffer, aggregateCountFilter, "File Count Aggregate");
                AppendFilter(filterBuffer, aggregateSizeFilter, "File Size Aggregate");
                return $" ({filterBuffer} filter(s) applied)";
            }
            return string.Empty;
        }

        private void AppendFilter(StringBuilder buffer, bool flag, string filter)
        {
            if (!flag) {
                return;
            }
            // A separator is added only when the buffer already holds a name, so the first entry
            // has no leading comma.
            if (buffer.Length > 0)
            {
                buffer.Append(", ");
            }
            buffer.Append(filter);
        }

        public string GetDescription()
        {
            StringBuilder filterBuffer = new StringBuilder();

            if (HasDateFilter())
            {
                // HasDateFilter guarantees that at least one bound is past DateTime.MinValue, so
                // one of these three branches always writes.
                if (MinDateValue > DateTime.MinValue && MaxDateValue > DateTime.MinValue)
                {
                    filterBuffer.AppendFormat("{0} Date after {1} and before {2}.", DateType, MinDateValue.ToUiDateString(), MaxDateValue.ToUiDateString());
                }
                else if (MinDateValue > DateTime.MinValue)
                {
                    filterBuffer.AppendFormat("{0} Date after {1}.", DateType, MinDateValue.ToUiDateString());
                }
                else if (MaxDateValue > DateTime.MinValue)
                {
                    filterBuffer.AppendFormat("{0} Date before {1}.", DateType, MaxDateValue.ToUiDateString());
                }
            }

            if (HasFileSizeFilter())
            {
                // Bounds are scaled by FileSizeMetric before ByteFormatter prints them. A bound of
                // zero or less is left out, so the -1 maximum from the DTO factory shows as no
                // upper limit.
                double minFileSize = MinFileSizeValue * FileSizeMetric;
                double maxFileSize = MaxFileSizeValue * FileSizeMetric;

                // Each later section starts with a space when text already exists, so the
                // sentences stay separated.
                if (filterBuffer.Length > 0) {
                    filterBuffer.Append(" ");
                }
                
                var byteFormatter = new ByteFormatter();
                if (MinFileSizeValue > 0 && MaxFileSizeValue > 0)
                {
                    filterBuffer.AppendFormat(byteFormatter, "Files larger than {0:auto} and smaller than {1:auto}.", minFileSize, maxFileSize);
                }
                else if (MinFileSizeValue > 0)
                {
                    filterBuffer.AppendFormat(byteFormatter, "Files larger than {0:auto}.", minFileSize);
                }
                else if (MaxFileSizeValue > 0)
                {
                    filterBuffer.AppendFormat(byteFormatter, "Files smaller than {0:auto}.", maxFileSize);
                }
            }

            if (HasCalculatedFieldFilter())
            {
                if (filterBuffer.Length > 0) {
                    filterBuffer.Append(" ");
                }
                filterBuffer.Append("Metadata filtering applied.");
            }

            // Only one aggregation sentence is written: when both count and size aggregate filters
            // are set, the count one is described.
            if (HasCountAggregateFilter())
            {
                filterBuffer.AppendFormat("{0}File Count Aggregation.", filterBuffer.Length > 0 ? " " : string.Empty);
            }
            else if (HasSizeAggregateFilter())
            {
                filterBuffer.AppendFormat("{0}File Size Aggregation.", filterBuffer.Length > 0 ? " " : string.Empty);
            }

            // A hyphen stands for a configuration with no active filter.
            return filterBuffer.Length > 0 ? $"Filtered by: {filterBuffer}" : "-";
        }

        internal IDictionary<string, RuleDataType> GetDataTableColumnHeaders()
        {
            var headers = new Dictionary<string, RuleDataType>();

            // Columns listed here, matched without regard to case, are typed Integer; every other
            // column is String.
            var intColumns = new List<string> {"Date Created", "Date Modified", "Date Last Accessed", "File Count", "Container Count", "Size (bytes)"};

            // Union drops exact repeats, so a report type that already lists File Count or Size
            // (bytes) does not add it twice, which would make Dictionary.Add throw.
            foreach (var dataTableColumn in ReportType.DataTableColumns.Union(_defaultColumnHeaders))
            {
                if (intColumns.Contains(dataTableColumn, StringComparer.InvariantCultureIgnoreCase))
                {
                    headers.Add(dataTableColumn, RuleDataType.Integer);
                }
                else
                {
                    headers.Add(dataTableColumn, RuleDataType.String);
                }
            }

            // Mirrors SavedView.HasMatchedCount: a filtered Containers report gets two extra
            // integer columns.
            if (ReportType.DataType == ReportDataType.Containers && HasFilters())
            {
                headers.Add("Matched File Count", RuleDataType.Integer);
                headers.Add("Matched Size (bytes)", RuleDataType.Integer);
            }

            return headers;
        }

        public IEnumerable<int> GetAssociatedFields()
        {
            // The report's own field comes first, then each filtered field not already listed; a
            // report on field 7 with filter "7,1,9,2" gives [7, 9].
            var fieldIds = new List<int>();

            if (IsCalculatedFieldReport())
            {
                fieldIds.Add(MetadataField.Id);
            }

            if (HasCalculatedFieldFilter())
            {
                // This may yield nothing even when HasCalculatedFieldFilter is true, because a
                // filter string that does not parse produces an empty list.
                foreach (int fieldId in GetFilteredFields())
                {
                    if (!fieldIds.Contains(fieldId))
                    {
                        fieldIds.Add(fieldId);
                    }
                }
            }

            return fieldIds;
        }

        public bool IsCalculatedFieldReport()
        {
            // A field with Id 0 or less counts as no metadata field.
            return MetadataField != null && MetadataField.Id > 0;
        }

        internal bool HasFilters()
        {
            // Aggregate count and size filters are not part of this check.
            return HasDateFilter() || HasFileSizeFilter() || HasCalculatedFieldFilter();
        }

        internal bool HasDateFilter()
        {
            return !string.IsNullOrEmpty(DateType) && (MinDateValue > DateTime.MinValue || MaxDateValue > DateTime.MinValue);
        }

        internal bool HasFileSizeFilter()
        {
            // Zero or negative bounds mean no bound, so the -1 the DTO factory uses for a missing
            // maximum counts as unset.
            return MinFileSizeValue > 0 || MaxFileSizeValue > 0;
        }

        private bool HasCountAggregateFilter()
        {
            return MinCountValue > 0 || MaxCountValue > 0;
        }

        private bool HasSizeAggregateFilter()
        {
            return MinSizeValue > 0 || MaxSizeValue > 0;
        }

        public bool HasCalculatedFieldFilter()
        {
            // More than one character is required, so the "0" written when filters are ignored
            // counts as no metadata filter.
            return !string.IsNullOrEmpty(MetadataFilter) && MetadataFilter.Length > 1;
        }

        /// <summary>
        /// The byte conversions scale the stored value by its metric, so a metric of 0 makes them
        /// return 0 whatever the value.
        /// </summary>
        public long CalculateMinFileSizeAsBytes()
        {
            return CalculateValueAsBytes(MinFileSizeValue, FileSizeMetric);
        }

        public long CalculateMaxFileSizeAsBytes()
        {
            return CalculateValueAsBytes(MaxFileSizeValue, FileSizeMetric);
        }

        public long CalculateMinSizeAsBytes()
        {
            return CalculateValueAsBytes(MinSizeValue, SizeMetric);
        }

        public long CalculateMaxSizeAsBytes()
        {
            return CalculateValueAsBytes(MaxSizeValue, SizeMetric);
        }

        private long CalculateValueAsBytes(double value, long sizeMetric)
        {
            // The cast truncates toward zero: 1.5 with a metric of 1024 gives 1536, and 0.7 with a
            // metric of 1 gives 0.
            return (long)(value * sizeMetric);
        }

        public IEnumerable<int> GetFilteredFields()
        {
            // Called on every request, but it returns at once when the cache is already filled.
            ParseMetadataFilter();

            if (_parsedMetadataFilter == null)
            {
                // Empty or unparsable filters give an empty list instead of null.
                return new List<int>();
            }

            // Only the distinct field ids are exposed; the value ids stay in the cache.
            return _parsedMetadataFilter.Keys;
        }

        private void ParseMetadataFilter()
        {
            // result cached?
            if (_parsedMetadataFilter != null || string.IsNullOrEmpty(MetadataFilter)) {
                return;
            }

            // Elements alternate between field id and value id, so "3,10,3,11,5,7" becomes {3:
            // [10, 11], 5: [7]}. An odd element count leaves the cache null, so the next call
            // tries again.
            string[] parts = MetadataFilter.Split(',');
            if (parts.Length % 2 != 0) {
                return;
            }

            for (int i = 0; i < parts.Length; i += 2)
            {
                int fieldIdPart = ParseMetadataFilterElement(parts[i]);
                // A field id that is not a positive integer discards every pair parsed so far, so
                // one bad pair empties the whole result.
                if (fieldIdPart <= 0)
                {
                    _parsedMetadataFilter = null;
                    return;
                }

                if (_parsedMetadataFilter == null)
                {
                    _parsedMetadataFilter = new Dictionary<int, ICollection<int>>();
                }

                // A value that does not parse is kept as -1 rather than rejected.
                int fieldValuePart = ParseMetadataFilterElement(parts[i + 1]);
                if (!_parsedMetadataFilter.ContainsKey(fieldIdPart))
                {
                    _parsedMetadataFilter[fieldIdPart] = new List<int>();
                }

                _parsedMetadataFilter[fieldIdPart].Add(fieldValuePart);
            }
        }

        private static int ParseMetadataFilterElement(string metadataFilterPart)
        {
            int result;
            // -1 marks text that is not an integer; the field-id check treats it, like 0, as
            // invalid.
            if (!int.TryParse(metadataFilterPart, out result))
            {
                return -1;
            }
            return result;
        }

        #endregion

        #region Equality members

        public override bool Equals(object obj)
        {
            // An argument of another type becomes null through the cast and so compares unequal.
            return Equals(obj as SavedViewConfiguration);
        }

        public bool Equals(SavedViewConfiguration other)
        {
            // Only filter values and metrics are compared; ReportType, MetadataField,
            // MasterStrategy, AggregationMode, OrderBy, Depth, the names and the audit fields do
            // not affect equality.
            return other != null &&
                   DateType == other.DateType &&
                   MinDateValue == other.MinDateValue &&
                   MaxDateValue == other.MaxDateValue &&
                   MetadataFilter == other.MetadataFilter &&
                   MinFileSizeValue == other.MinFileSizeValue &&
                   MaxFileSizeValue == other.MaxFileSizeValue &&
                   FileSizeMetric == other.FileSizeMetric &&
                   MinCountValue == other.MinCountValue &&
                   MaxCountValue == other.MaxCountValue &&
                   MinSizeValue == other.MinSizeValue &&
                   MaxSizeValue == other.MaxSizeValue &&
                   SizeMetric == other.SizeMetric;
        }

        #endregion

        #region Static Factory Methods

        public static SavedViewConfiguration Create(DbSavedViewConfiguration db)
        {
            Guard.ArgumentNotGreaterThanZero(db.ConfigurationId, "ConfigurationId");
            Guard.ArgumentNullOrEmpty(db.ConfigurationName, "ConfigurationName");

            // A row with neither a type id nor a type name yields a bare configuration with only
            // Id and Name; ReportType, MetadataField and every filter stay at their defaults.
            if (db.TypeId <= 0 && string.IsNullOrEmpty(db.TypeName))
            {
                return new SavedViewConfiguration
                {
                    Id = db.ConfigurationId,
                    Name = db.ConfigurationName
                };
            }

            // The master strategy and the metadata field are built only from positive ids,
            // otherwise they stay null.
            var strategy = db.MasterStrategyType > 0 ? MasterSelectionStrategy.Create(db.MasterStrategyType, db.MasterStrategyAoiId, db.MasterStrategyAoiName) : null;

            return new SavedViewConfiguration
            {
                Id = db.ConfigurationId,
                Name = db.ConfigurationName,
                ReportType = ReportType.Create(db),
                MetadataField = db.FieldId > 0 ? FieldDefinition.Create(db.FieldId, db.FieldName) : null,
                MasterStrategy = strategy,
                DateType = db.DateType,
                MinDateValue = db.MinDateValue,
                MaxDateValue = db.MaxDateValue,
                MinFileSizeValue = db.MinFileSizeValue,
                MaxFileSizeValue = db.MaxFileSizeValue,
                FileSizeMetric = db.FileSizeMetric,
                MetadataFilter = db.MetadataFilter,
                MinCountValue = db.MinCountValue,
                MaxCountValue = db.MaxCountValue,
                MinSizeValue = db.MinSizeValue,
                MaxSizeValue = db.MaxSizeValue,
                SizeMetric = db.SizeMetric,
                AggregationMode = db.AggregationMode,
                OrderBy = db.OrderBy,
                IncludeNoValueResults = db.IncludeNoValueResults,
                HeatScaleType = db.HeatScaleType,
                Depth = db.Depth
            };
        }

        public static SavedViewConfiguration Create(SavedViewDto dto, string currentUser, bool ignoreFilter = false)
        {
            Guard.NotNull(() => dto, dto);
            Guard.ArgumentNullOrEmpty(dto.AggregationMode, "aggregationMode");
            Guard.ArgumentNullOrEmpty(dto.OrderBy, "orderBy");

            var reportType = ReportType.Create(dto.ReportType);

            // Duplicate reports must carry a master strategy and container reports a depth above
            // zero; other types are not checked for either.
            if (reportType.DataType == ReportDataType.ExactDuplicates || reportType.DataType == ReportDataType.ContentDuplicates)
            {
                Guard.ArgumentNull(dto.MasterStrategy, "masterStrategy");
            }
            if (reportType.DataType == ReportDataType.Containers)
            {
                Guard.GreaterThan(() => dto.Depth, dto.Depth, 0);
            }

            // With ignoreFilter set, every bound falls back to its default: DateTime.MinValue, 0,
            // or -1 for the file size maximum. None of the range checks below can then fail, and
            // no filter ends up active.
            DateTime minDateValue = MapDateFilter(dto.Filter.MinDateValue, ignoreFilter);
            DateTime maxDateValue = MapDateFilter(dto.Filter.MaxDateValue, ignoreFilter);
            double minFileSizeValue = MapDoubleFilter(dto.Filter.MinFileSizeValue, ignoreFilter);
            // A missing maximum becomes -1 rather than 0, so the range check below skips it. For
            // example, a minimum of 5 with no maximum passes, while a minimum of 5 with a maximum
            // of 0 throws.
            double maxFileSizeValue = MapDoubleFilter(dto.Filter.MaxFileSizeValue, ignoreFilter, defaultValue: -1);
            int aggregationMinCountValue = MapIntFilter(dto.Filter.MinCountValue, ignoreFilter);
            int aggregationMaxCountValue = MapIntFilter(dto.Filter.MaxCountValue, ignoreFilter);
            double aggregationMinSizeValue = MapDoubleFilter(dto.Filter.MinSizeValue, ignoreFilter);
            double aggregationMaxSizeValue = MapDoubleFilter(dto.Filter.MaxSizeValue, ignoreFilter);

            // Aggregate count and size filters are accepted only for container and duplicate
            // reports.
            if (!(reportType.DataType == ReportDataType.Containers || reportType.DataType == ReportDataType.ExactDuplicates || reportType.DataType == ReportDataType.ContentDuplicates)
                && (aggregationMinCountValue > 0 || aggregationMaxCountValue > 0 || aggregationMinSizeValue > 0 || aggregationMaxSizeValue > 0))
            {
                throw new ArgumentException("This report type does not support aggregation filtering.", "supportsAggregateFilter");
            }

            // When both dates are given they must be strictly ordered; equal dates are rejected as
            // well.
            if (minDateValue != DateTime.MinValue && maxDateValue != DateTime.MinValue && minDateValue.CompareTo(maxDateValue) >= 0)
            {
                throw new ArgumentException("Min Date filter value must be greater than Max Date filter.", "minDateValue");
            }

            if (minFileSizeValue >= 0 && maxFileSizeValue >= 0 && minFileSizeValue > maxFileSizeValue)
            {
                throw new ArgumentException("Min File Size filter value must be greater than Max file size filter.", "minFileSizeValue");
            }

            // The count and size aggregate ranges are checked only when both bounds are above
            // zero.
            if (aggregationMinCountValue > 0 && aggregationMaxCountValue > 0 && aggregationMinCountValue > aggregationMaxCountValue)
            {
                throw new ArgumentException("Min File Count aggregation filter must be greater than Max File Count aggregation filter.", "aggregationMinCountValue");
            }

            if (aggregationMinSizeValue > 0 && aggregationMaxSizeValue > 0 && aggregationMinSizeValue > aggregationMaxSizeValue)
            {
                throw new ArgumentException("Min Size aggregation filter must be greater than Max Size aggregation filter.", "aggregationMinSizeValue");
            }

            // DateType is copied even when filters are ignored, but with both dates left at
            // MinValue HasDateFilter stays false. A missing FileSizeMetric or SizeMetric maps to
            // 0, which makes the matching byte conversions return 0.
            var config = new SavedViewConfiguration
            {
                ReportType = reportType,
                MetadataField = dto.MetadataField != null ? FieldDefinition.Create(dto.MetadataField) : null,
                MasterStrategy = dto.MasterStrategy != null ? MasterSelectionStrategy.Create(dto.MasterStrategy) : null,
                DateType = dto.Filter.DateType,
                MinDateValue = minDateValue,
                MaxDateValue = maxDateValue,
                MinFileSizeValue = minFileSizeValue,
                MaxFileSizeValue = maxFileSizeValue,
                FileSizeMetric = MapLongFilter(dto.Filter.FileSizeMetric, ignoreFilter),
                MetadataFilter = ignoreFilter ? "0" : dto.Filter.MetadataFilter,
                AggregationMode = dto.AggregationMode,
                MinCountValue = aggregationMinCountValue,
                MaxCountValue = aggregationMaxCountValue,
                MinSizeValue = aggregationMinSizeValue,
                MaxSizeValue = aggregationMaxSizeValue,
                SizeMetric = MapLongFilter(dto.Filter.SizeMetric, ignoreFilter),
                OrderBy = dto.OrderBy,
                IncludeNoValueResults = dto.IncludeNoValueResults,
                Depth = dto.Depth,
                HeatScaleType = (HeatScaleType)dto.HeatScaleType,
                CreatedBy = currentUser,
                LastSavedBy = currentUser,
                LastSavedDate = DateTime.UtcNow
            };

            // The name is set last because GetReportName reads ReportType, MetadataField,
            // MasterStrategy and the filter values assigned just above.
            config.Name = config.GetReportName();
            return config;
        }

        private static DateTime MapDateFilter(string dateStr, bool ignoreFilter)
        {
            if (!ignoreFilter && !string.IsNullOrEmpty(dateStr))
            {
                // Convert.ToDateTime and the Parse calls in the helpers below use the current
                // culture and throw on malformed text. Only null or empty strings fall back to the
                // default.
                return Convert.ToDateTime(dateStr);
            }

            return DateTime.MinValue;
        }

        private static double MapDoubleFilter(string doubleStr, bool ignoreFilter, double defaultValue = 0)
        {
            if (!ignoreFilter && !string.IsNullOrEmpty(doubleStr))
            {
                return double.Parse(doubleStr);
            }
            return defaultValue;
        }

        private static int MapIntFilter(string intStr, bool ignoreFilter, int defaultValue = 0)
        {
            if (!ignoreFilter && !string.IsNullOrEmpty(intStr))
            {
                return int.Parse(intStr);
            }
            return defaultValue;
        }

        private static long MapLongFilter(string longStr, bool ignoreFilter, long defaultValue = 0)
        {
            if (!ignoreFilter && !string.IsNullOrEmpty(longStr))
            {
                return long.Parse(longStr);
            }
            return defaultValue;
        }

        #endregion
    }
}
