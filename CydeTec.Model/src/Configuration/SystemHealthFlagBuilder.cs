/*
 * Turns a stored health flag type and its text value into an ISystemHealthFlag. Only the scheduler
 * heartbeat type is known, and any other type throws ArgumentException.
 */
using System;
using CydeTec.Core.Extensions;

namespace CydeTec.Model.Configuration
{
    public static class SystemHealthFlagBuilder
    {
        public static ISystemHealthFlag Build(SystemHealthFlagType type, string value)
        {
            switch (type)
            {
                case SystemHealthFlagType.SchedulerHeartBeat:
                    return BuildSchedulerHeartBeat(value);
                default:
                    throw new ArgumentException($"System Health Flag type [{type}] not recognised.", nameof(type));
            }
        }

        private static ISystemHealthFlag BuildSchedulerHeartBeat(string value)
        {
            DateTime lastUpdate = string.IsNullOrEmpty(value) ? DateTime.MinValue : Convert.ToDateTime(value);
            // SpecifyKind labels the parsed time as UTC without shifting it, so the stored text is
            // read as UTC. Null or empty text becomes MinValue, which means never started.
            lastUpdate = DateTime.SpecifyKind(lastUpdate, DateTimeKind.Utc);
            return new SchedulerHeartbeat(lastUpdate);
        }
    }
}
