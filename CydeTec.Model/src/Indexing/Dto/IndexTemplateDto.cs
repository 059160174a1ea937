/*
 * Data contract describing an index template, which IndexBuilder maps to an IndexTemplate with
 * AutoMapper.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CydeTec.Model.Analysis;
using CydeTec.Model.Configuration;

namespace CydeTec.Model.Indexing.Dto
{
    [DataContract]
    public class IndexTemplateDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// These two lack DataMember, so DataContractSerializer neither writes nor reads them;
        /// after deserialization they are null.
        /// </summary>
        public IEnumerable<AnalysisType> AnalysisTypes { get; set; }
        public IEnumerable<SystemSetting> AllOptions { get; set; }

        [DataMember]
        public IEnumerable<int> MetadataFieldIds { get; set; }

        [DataMember]
        public int MaxFileSizeForAnalysis { get; set; }

        [DataMember]
        public IEnumerable<string> ExtensionsForAnalysis { get; set; }

        [DataMember]
        public ConditionalAnalysisFilterDto ConditionalAnalysisFilter { get; set; }
    }
}
