using System;

namespace CydeTec.Model.Scheduling
{
    /// <summary>
    /// Defines the contract for our schedule constraint factory.
    /// </summary>
    public interface IScheduleConstraintFactory
    {
        /// <summary>
        /// Builds a schedule constraint from the given reason, date range and repeat settings. The
        /// repeat value is interpreted according to the repeat type.
        /// </summary>
        ScheduleConstraint GetScheduleConstraint(string reason, DateTime fromDate, DateTime toDate, RepeatType repeatType, short repeatValue);

        /// <summary>
        /// Same as the overload above but keeps an existing constraint id, for rebuilding a stored
        /// constraint.
        /// </summary>
        ScheduleConstraint GetScheduleConstraint(int id, string reason, DateTime fromDate, DateTime toDate, RepeatType repeatType, short repeatValue);
    }
}
