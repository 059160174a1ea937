/*
 * Turns requested scheduling values into a schedule through the nested Factory, which is the only
 * way to create one because the constructor is private. An unschedule request yields an
 * Unscheduled, run-once schedule at DateTime.MaxValue. Otherwise the repeat values are checked and
 * the next run date is parsed into UTC.
 */
using System;
using CydeTec.Core;

namespace CydeTec.Model.Scheduling
{
	public class WorkItemSchedule
	{
		private WorkItemSchedule()
		{
		}

		public TaskStatus Status { get; set; }

		public DateTime NextRunDate { get; private set; }

		public RepeatType RepeatType { get; private set; }

		public int RepeatTimes { get; private set; }

		public bool AddToFrontOfQueue { get; private set; }

		public class Factory
		{
			public static WorkItemSchedule Create(string nextRunDate, int nextRunHour, int repeatType, int repeatTimes, bool addToFrontOfQueue = false, bool unschedule = false)
			{
				// Unscheduling returns before the repeat checks, so any repeat values are ignored.
				if (unschedule)
					return CreateUnscheduled();

				Guard.ArgumentNotGreaterThanZero(repeatType, "repeatType");
				Guard.ArgumentNotGreaterThanZero(repeatTimes, "repeatTimes");

				return new WorkItemSchedule
						{
							Status = TaskStatus.Scheduled,
							NextRunDate = GetNextRunDate(nextRunDate, nextRunHour),
							RepeatType = (RepeatType)repeatType,
							RepeatTimes = repeatTimes,
							AddToFrontOfQueue = addToFrontOfQueue
						};
			}

			public static WorkItemSchedule Create(Dto.WorkItemScheduleDto dto)
			{
				Guard.NotNull(() => dto, dto);

				return Create(dto.NextRunDate, dto.NextRunHour, dto.RepeatType, dto.RepeatTimes, dto.AddToFrontOfQueue, dto.Unschedule);
			}

			private static WorkItemSchedule CreateUnscheduled()
			{
				return new WorkItemSchedule
				{
					Status = TaskStatus.Unscheduled,
					NextRunDate = DateTime.MaxValue,
					RepeatType = RepeatType.Once,
					RepeatTimes = 1
				};
			}

			private static DateTime GetNextRunDate(string nextRunDate, int nextRunHour)
			{
				if (string.IsNullOrEmpty(nextRunDate))
					return DateTime.UtcNow;

				DateTime parsedNextRunDate;
				// The hour is added to whatever was parsed, so a date-only string with hour 14
				// means 14:00. The result is then read as the machine's local time, replacing any
				// kind that parsing set, and converted to UTC. An empty string means now instead.
				if (DateTime.TryParse(nextRunDate, out parsedNextRunDate))
					parsedNextRunDate = parsedNextRunDate.AddHours(nextRunHour);
				else
					throw new ArgumentException("Next Run Date must be a valid date", "nextRunDate");
				
				parsedNextRunDate = DateTime.SpecifyKind(parsedNextRunDate, DateTimeKind.Local);
				return parsedNextRunDate.ToUniversalTime();
			}
		}
	}
}
