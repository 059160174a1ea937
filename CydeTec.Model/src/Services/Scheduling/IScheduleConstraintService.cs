/*
 * Lists, fetches, saves and deletes schedule constraints, and gets the active one. A constraint is
 * saved by id with a reason, a time window and a repeat rule.
 */
using System;
using System.Collections.Generic;
using CydeTec.Model.Scheduling;

namespace CydeTec.Model.Services.Scheduling
{
    public interface IScheduleConstraintService
    {
        IEnumerable<ScheduleConstraint> GetScheduleConstraints();
        ScheduleConstraint GetScheduleConstraint(int id);

        /// <summary>
        /// repeatValue is a short, so it can be at most 32767.
        /// </summary>
        int AddOrUpdateScheduleConstraint(int id, string reason, DateTime fromDateTime, DateTime toDateTime, RepeatType repeatType, short repeatValue);
        void DeleteScheduleConstraint(int id);
        ScheduleConstraint GetActiveScheduleConstraint();
    }
}
