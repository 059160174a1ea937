using System.Runtime.Serialization;

namespace CydeTec.Model.Reporting.Dto
{
    /// <summary>
    /// a reduced AOI object for inclusion as a DTO object in other objects.
    /// </summary>
    [DataContract]
    public class AoiSummaryDto
    {
        /// <summary>
        /// Gets or sets id.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets name.
        /// </summary>
        [DataMember]
        public string Name { get; set; }
    }
}
