/*
 * Reports whether the scheduler's last recorded update is less than a minute old and, when it is
 * not, explains why in a message. The stored time is compared with DateTime.UtcNow, so it must be
 * UTC, and SystemHealthFlagBuilder marks it as UTC. A healthy flag gives a null message.
 */
using CydeTec.Core.StringUtils;
using System;

namespace CydeTec.Model.Configuration
{
    public class SchedulerHeartbeat : ISystemHealthFlag
    {
        private readonly DateTime _lastUpdate;

        internal SchedulerHeartbeat(DateTime lastUpdate)
        {
            _lastUpdate = lastUpdate;
        }

        public SystemHealthFlagType Type => SystemHealthFlagType.SchedulerHeartBeat;

        public string StatusMessage
        {
            get
            {
                if (CheckHealth())
                {
                    return null;
                }

                // DateTime.MinValue marks a scheduler with no recorded update. It always fails
                // CheckHealth, so it falls through to the never-started message below.
                if (_lastUpdate != DateTime.MinValue)
                {
                    return string.Format(new TimeSpanAccurateFormatter(), "Scheduler has not updated service status. Last update recorded {0} ago", DateTime.UtcNow.Subtract(_lastUpdate));
                }

                return "Scheduler is not running and has never been started.";
            }
        }

        public bool CheckHealth()
        {
            // If we don't get status updates from the scheduler in a minute, consider it dead
            return _lastUpdate > DateTime.UtcNow.AddMinutes(-1);
        }
    }
}
