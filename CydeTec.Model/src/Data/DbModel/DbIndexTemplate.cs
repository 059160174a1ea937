/*
 * Index template settings. They hold the analysis types to run, option settings, metadata field
 * ids and conditional analysis filters, plus a file size cap and an extension list that limit
 * which files are analysed. A count of indexes and a modification date are also kept.
 */
using System;
using System.Collections.Generic;
using CydeTec.Model.MetaData;
using CydeTec.Model.Configuration;
using CydeTec.Model.Indexing;
using CydeTec.Model.Analysis;
using CydeTec.Model.Topology;

namespace CydeTec.Model.Data.DbModel
{
    public class DbIndexTemplate
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public IEnumerable<AnalysisType> AnalysisTypes { get; set; }

        public IEnumerable<SystemSetting> Options { get; set; }
        public IEnumerable<int> MetadataFieldIds { get; set; }

        /// <summary>
        /// Nullable, so a template can carry no modification date.
        /// </summary>
        public DateTime? DateModified { get; set; }

        public int IndexCount { get; set; }

        public IEnumerable<ConditionalAnalysisFilter> ConditionalAnalysisFilters { get; set; }

        public int MaxFileSizeForAnalysis { get; set; }
        public IEnumerable<FileExtension> ExtensionsForAnalysis { get; set; }
    }
}
