/*
 * Validates the inputs for a schedule constraint, creates the subclass that matches the repeat
 * type, and copies the values onto it.
 */
using System;
using CydeTec.Core;

namespace CydeTec.Model.Scheduling
{
	public class ScheduleConstraintFactory : IScheduleConstraintFactory
	{
		/// <summary>
		/// Uses -1 as the Id for this overload.
		/// </summary>
		public ScheduleConstraint GetScheduleConstraint(string reason, DateTime fromDate, DateTime toDate, RepeatType repeatType, short repeatValue)
		{
			return GetScheduleConstraint(-1, reason, fromDate, toDate, repeatType, repeatValue);
		}

		public ScheduleConstraint GetScheduleConstraint(int id, string reason, DateTime fromDate, DateTime toDate, RepeatType repeatType, short repeatValue)
		{
			Guard.ArgumentNullOrEmpty(reason, "reason");
			Guard.ArgumentEmpty(fromDate, "fromDate");
			// Equal from and to dates pass this check. They give a zero-length window, which
			// IsActive never reports as active.
			if (fromDate > toDate)
			{
				throw new ArgumentException("From date must be before the To date.", "fromDate");
			}
			Guard.ArgumentNotUtcDate(fromDate, "fromDate");
			Guard.ArgumentNotUtcDate(toDate, "toDate");

			// Any repeat type without a case below, including the uninitialized value, throws
			// ArgumentException before any property is set.
			var scheduleconstraint = CreateScheduleConstraint(repeatType);

			scheduleconstraint.Id = id;
			scheduleconstraint.Reason = reason;
			scheduleconstraint.FromDateTime = fromDate;
			scheduleconstraint.ToDateTime = toDate;
			scheduleconstraint.RepeatValue = repeatValue;

			return scheduleconstraint;
		}

		private static ScheduleConstraint CreateScheduleConstraint(RepeatType repeatType)
		{
			switch (repeatType)
			{
				case RepeatType.Once:
					return new OnceScheduleConstraint();
				case RepeatType.Daily:
					return new DailyScheduleConstraint();
				case RepeatType.WorkingDays:
					return new WorkingDaysScheduleConstraint();
				case RepeatType.Weekly:
					return new WeeklyScheduleConstraint();
				case RepeatType.Monthly:
					return new MonthlyScheduleConstraint();
			}

			throw new ArgumentException("Invalid Repeat Type could not be resolved as a ScheduleConstraint", "repeatType");
		}
	}
}
