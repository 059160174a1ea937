/*
 * Tests for the scheduling model. They check when a ScheduleConstraint window counts as active
 * under each RepeatType, which arguments the constraint factory rejects, and how
 * TaskData.CalculateNextRunTime moves a past run forward or returns DateTime.MaxValue for tasks
 * that will not run again.
 */
using System;
using CydeTec.Model.Scheduling;
using Xunit;

namespace CydeTec.Model.Tests
{
    public class ScheduleTests
    {
        private static readonly IScheduleConstraintFactory Factory = new ScheduleConstraintFactory();

        /// <summary>
        /// All test times fall in 2020, a leap year, so 29 February exists for the monthly case;
        /// the kind is Utc because the factory rejects any other kind.
        /// </summary>
        private static DateTime Utc(int month, int day, int hour, int minute = 0)
        {
            return new DateTime(2020, month, day, hour, minute, 0, DateTimeKind.Utc);
        }

        [Fact]
        public void DailyOvernightWindowIsActiveOnlyDuringItsHours()
        {
            // The window runs from 22:00 on 1 Jan to 06:00 on 2 Jan, across midnight, so 23:00 on
            // 5 Jan falls inside a later repetition and noon does not.
            var constraint = Factory.GetScheduleConstraint("backup", Utc(1, 1, 22), Utc(1, 2, 6), RepeatType.Daily, 1);

            Assert.Equal(RepeatType.Daily, constraint.RepeatType);
            Assert.True(constraint.IsActive(Utc(1, 5, 23)));
            Assert.False(constraint.IsActive(Utc(1, 5, 12)));
        }

        [Theory]
        // Once: inside the window, at its exclusive end, after it.
        [InlineData(RepeatType.Once, 1, 1, 9, 1, 1, 17, 1, 1, 1, 12, true)]
        [InlineData(RepeatType.Once, 1, 1, 9, 1, 1, 17, 1, 1, 1, 17, false)]
        [InlineData(RepeatType.Once, 1, 1, 9, 1, 1, 17, 1, 1, 2, 12, false)]
        // Working days from Friday 3 Jan: the weekend is skipped to Monday, Tuesday follows.
        [InlineData(RepeatType.WorkingDays, 1, 3, 9, 1, 3, 17, 1, 1, 6, 10, true)]
        [InlineData(RepeatType.WorkingDays, 1, 3, 9, 1, 3, 17, 1, 1, 4, 10, false)]
        [InlineData(RepeatType.WorkingDays, 1, 3, 9, 1, 3, 17, 1, 1, 7, 10, true)]
        // Every second week from Wednesday 1 Jan.
        [InlineData(RepeatType.Weekly, 1, 1, 9, 1, 1, 10, 2, 1, 15, 9, true)]
        [InlineData(RepeatType.Weekly, 1, 1, 9, 1, 1, 10, 2, 1, 8, 9, false)]
        // Monthly from 31 Jan: 29 Feb, then 31 Mar (each start counted from the first one).
        [InlineData(RepeatType.Monthly, 1, 31, 0, 1, 31, 1, 1, 2, 29, 0, true)]
        [InlineData(RepeatType.Monthly, 1, 31, 0, 1, 31, 1, 1, 3, 31, 0, true)]
        [InlineData(RepeatType.Monthly, 1, 31, 0, 1, 31, 1, 1, 3, 30, 0, false)]
        public void RepeatingWindowsFollowTheirRepeatType(RepeatType repeatType, int fromMonth, int fromDay, int fromHour,
            int toMonth, int toDay, int toHour, short repeat, int atMonth, int atDay, int atHour, bool expected)
        {
            var constraint = Factory.GetScheduleConstraint("window", Utc(fromMonth, fromDay, fromHour), Utc(toMonth, toDay, toHour), repeatType, repeat);

            Assert.Equal(expected, constraint.IsActive(Utc(atMonth, atDay, atHour, 30)));
        }

        /// <summary>
        /// Each row gives the ParamName the factory must report and the start of its message; a
        /// null message means only the parameter name is checked, as for the empty reason.
        /// </summary>
        public static TheoryData<string, DateTime, DateTime, RepeatType, string, string> InvalidConstraints =>
            new TheoryData<string, DateTime, DateTime, RepeatType, string, string>
            {
                { "r", new DateTime(2020, 1, 1, 9, 0, 0, DateTimeKind.Local), Utc(1, 1, 17), RepeatType.Daily, "fromDate", "Date must be a Utc Date." },
                { "r", Utc(1, 1, 9), new DateTime(2020, 1, 1, 17, 0, 0, DateTimeKind.Unspecified), RepeatType.Daily, "toDate", "Date must be a Utc Date." },
                { "r", Utc(1, 2, 9), Utc(1, 1, 9), RepeatType.Daily, "fromDate", "From date must be before the To date." },
                { "r", DateTime.MinValue, Utc(1, 1, 9), RepeatType.Daily, "fromDate", "Date value must be set." },
                { "r", Utc(1, 1, 9), Utc(1, 1, 17), RepeatType.Unitialized, "repeatType", "Invalid Repeat Type could not be resolved as a ScheduleConstraint" },
                { "", Utc(1, 1, 9), Utc(1, 1, 17), RepeatType.Daily, "reason", null },
            };

        [Theory]
        [MemberData(nameof(InvalidConstraints))]
        public void InvalidConstraintArgumentsAreRejected(string reason, DateTime from, DateTime to, RepeatType repeatType, string paramName, string message)
        {
            // ThrowsAny also accepts subclasses such as ArgumentNullException; the repeat count is
            // fixed at 1 because no row tests it.
            var error = Assert.ThrowsAny<ArgumentException>(() => Factory.GetScheduleConstraint(reason, from, to, repeatType, 1));

            Assert.Equal(paramName, error.ParamName);
            if (message != null)
            {
                // StartsWith rather than Equal because ArgumentException.Message appends the
                // parameter name after the given message.
                Assert.StartsWith(message, error.Message);
            }
        }

        [Fact]
        public void DailyTaskScheduledInThePastNextRunsAtItsHourWithinADay()
        {
            // The start date lies in the past at 09:00, so the next run must be moved forward in
            // whole days.
            var schedule = WorkItemSchedule.Factory.Create("2020-01-01", 9, (int)RepeatType.Daily, 1);
            var task = new TaskData();
            task.Reschedule(schedule, "tester");

            var next = task.CalculateNextRunTime();

            var now = DateTime.UtcNow;
            // The next run must be no later than one day ahead; the lower bound allows a few
            // seconds of slack before the sampled time.
            Assert.InRange(next, now.AddSeconds(-5), now.AddDays(1));
            // A remainder of zero ticks per day means the result is the scheduled start shifted by
            // whole days, so it keeps the 09:00 time of day.
            Assert.Equal(0, (next - schedule.NextRunDate).Ticks % TimeSpan.TicksPerDay);
        }

        /// <summary>
        /// Daily every 2 days from -72 h steps 48 h: -72, -24, then +24. Weekly from -240 h steps
        /// 168 h: -72, then +96.
        /// </summary>
        [Theory]
        // Catch-up from the past: three days ago every two days gives one day from now.
        [InlineData(RepeatType.Daily, TaskStatus.Scheduled, -72, 2, 24)]
        [InlineData(RepeatType.Weekly, TaskStatus.Scheduled, -240, 1, 96)]
        // A future run is kept as it is.
        [InlineData(RepeatType.Daily, TaskStatus.Scheduled, 48, 1, 48)]
        // Once and unscheduled tasks never run again.
        [InlineData(RepeatType.Once, TaskStatus.Completed, 48, 1, null)]
        [InlineData(RepeatType.Daily, TaskStatus.Unscheduled, -72, 1, null)]
        public void NextRunTimeFollowsTheRepeatRule(RepeatType repeatType, TaskStatus status, int nextRunHours, int repeatTimes, int? expectedHours)
        {
            // The same sampled now feeds both NextRunDate and the expected value, so exact
            // equality holds when the result is NextRunDate plus whole intervals.
            var now = DateTime.UtcNow;
            var task = new TaskData
            {
                Status = status,
                RepeatType = repeatType,
                RepeatTimes = repeatTimes,
                NextRunDate = now.AddHours(nextRunHours)
            };

            var next = task.CalculateNextRunTime();

            if (expectedHours == null)
            {
                // DateTime.MaxValue is the value that marks a task that will not run again.
                Assert.Equal(DateTime.MaxValue, next);
            }
            else
            {
                Assert.Equal(now.AddHours(expectedHours.Value), next);
            }
        }
    }
}
