/*
 * Models a time window from FromDateTime to ToDateTime that repeats as the subclass defines.
 * IsActive walks successive window starts, asking the subclass for each one, until a start passes
 * the given time. Two constraints are equal when their Ids match.
 */
using System;

namespace CydeTec.Model.Scheduling
{
	public abstract class ScheduleConstraint
	{
		public int Id { get; set; }
		public string Reason { get; set; }
		public DateTime FromDateTime { get; set; }
		public DateTime ToDateTime { get; set; }
		public short RepeatValue { get; set; }

		public override bool Equals(object obj)
		{
			return obj is ScheduleConstraint && Id == (obj as ScheduleConstraint).Id;
		}

		public override int GetHashCode()
		{
			return Id.GetHashCode();
		}

		/// <summary>
		/// Each start is computed from FromDateTime with a growing index, not from the previous
		/// start. Example: daily, RepeatValue 1, window 09:00–11:00, checked at 10:00 two days
		/// later. The first two windows end before 10:00; the third runs 09:00–11:00, so the result
		/// is true. A time exactly at a window start exits the loop and returns false.
		/// </summary>
		public bool IsActive(DateTime currentDate)
		{
			var startTime = FromDateTime;
			var duration = ToDateTime - FromDateTime;
			var repeatIndex = 1;

			while (startTime < currentDate)
			{
				if (startTime.Add(duration) > currentDate)
				{
					return true;
				}

				startTime = GetNextWindowStart(FromDateTime, repeatIndex);
				repeatIndex ++;
			}

			return false;
		}

		public abstract RepeatType RepeatType { get; }
		protected abstract DateTime GetNextWindowStart(DateTime startTime, int repeatIndex);
	}

	public class OnceScheduleConstraint : ScheduleConstraint
	{
		internal OnceScheduleConstraint() { }

		public override RepeatType RepeatType
		{
			get { return RepeatType.Once; }
		}

		/// <summary>
		/// Returning MaxValue ends the loop after the first window, so the constraint applies once.
		/// </summary>
		protected override DateTime GetNextWindowStart(DateTime startTime, int repeatIndex)
		{
			return DateTime.MaxValue;
		}
	}

	public class DailyScheduleConstraint : ScheduleConstraint
	{
		internal DailyScheduleConstraint() { }

		public override RepeatType RepeatType
		{
			get { return RepeatType.Daily; }
		}

		protected override DateTime GetNextWindowStart(DateTime startTime, int repeatIndex)
		{
			return startTime.AddDays(RepeatValue * repeatIndex);
		}
	}

	public class WorkingDaysScheduleConstraint : ScheduleConstraint
	{
		internal WorkingDaysScheduleConstraint() { }

		public override RepeatType RepeatType
		{
			get { return RepeatType.WorkingDays; }
		}

		protected override DateTime GetNextWindowStart(DateTime startTime, int repeatIndex)
		{
			// A start landing on Sunday moves forward one day and one on Saturday moves two, so a
			// weekend start becomes the following Monday.
			var nextDate = startTime.AddDays(RepeatValue * repeatIndex);
			var totalDays = 0;
			switch (nextDate.DayOfWeek)
			{
				case DayOfWeek.Sunday:
					totalDays = 1;
					break;
				case DayOfWeek.Saturday:
					totalDays = 2;
					break;
			}
			return nextDate.AddDays(totalDays);
		}
	}

	public class WeeklyScheduleConstraint : ScheduleConstraint
	{
		internal WeeklyScheduleConstraint() { }

		public override RepeatType RepeatType
		{
			get { return RepeatType.Weekly; }
		}

		protected override DateTime GetNextWindowStart(DateTime startTime, int repeatIndex)
		{
			return startTime.AddDays(7 * (RepeatValue * repeatIndex));
		}
	}

	public class MonthlyScheduleConstraint : ScheduleConstraint
	{
		internal MonthlyScheduleConstraint() { }

		public override RepeatType RepeatType
		{
			get { return RepeatType.Monthly; }
		}

		protected override DateTime GetNextWindowStart(DateTime startTime, int repeatIndex)
		{
			// AddMonths clamps to the month's last day, so a start on the 31st lands on the 30th
			// in a 30-day month and returns to the 31st the month after.
			return startTime.AddMonths(RepeatValue * repeatIndex);
		}
	}
}
