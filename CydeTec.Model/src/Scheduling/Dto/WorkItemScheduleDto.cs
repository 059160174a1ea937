/*
 * Data contract for one task's schedule request: the task id, the next run date as a string plus
 * an hour, the repeat type and count as plain ints, and flags for front-of-queue placement, future
 * scheduling, keeping up to date and unscheduling.
 */
using System.Runtime.Serialization;

namespace CydeTec.Model.Scheduling.Dto
{
    [DataContract]
    public class WorkItemScheduleDto
    {
        [DataMember]
        public long TaskId { get; set; }
        [DataMember]
        public string NextRunDate { get; set; }
        [DataMember]
        public int NextRunHour { get; set; }
        [DataMember]
        public int RepeatType { get; set; }
        [DataMember]
        public int RepeatTimes { get; set; }
        [DataMember]
        public bool AddToFrontOfQueue { get; set; }
        [DataMember]
        public bool IsScheduledInFuture { get; set; }
        [DataMember]
        public bool KeepUpToDate { get; set; }
        [DataMember]
        public bool Unschedule { get; set; }
    }
}
