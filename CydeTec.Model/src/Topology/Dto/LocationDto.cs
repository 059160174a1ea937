/*
 * Data contract carrying an id and a path; both members are serialized.
 */
using System.Runtime.Serialization;

namespace CydeTec.Model.Topology.Dto
{
    [DataContract]
    public class LocationDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Path { get; set; }

    }
}
