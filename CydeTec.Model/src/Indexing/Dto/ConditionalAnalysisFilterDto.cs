/*
 * Data contract carrying a field id, an integer type code and whether the field is an analysis
 * field; all three are serialized.
 */
using System.Runtime.Serialization;

namespace CydeTec.Model.Indexing.Dto
{
    [DataContract]
    public class ConditionalAnalysisFilterDto
    {

        [DataMember]
        public int FieldId { get; set; }

        [DataMember]
        public int Type { get; set; }

        [DataMember]
        public bool IsAnalysisField { get; set; }
    }
}
