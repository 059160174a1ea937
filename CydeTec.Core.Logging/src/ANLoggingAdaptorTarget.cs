/*
 * Forwards each NLog event to AnLogging.Log, mapping the NLog level to a TraceEventType and
 * reading the optional ShowUser and Category event properties. It then keeps the formatted text of
 * Info-and-above events in a static queue capped at twenty entries. All instances share that
 * queue, which the static constructor creates once.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using NLog;
using NLog.Targets;
using CydeTec.Core.Logging;

namespace CydeTec.Core.Logging
{
    [Target("ANLoggingAdaptor")]
    public sealed class ANLoggingAdaptorTarget : TargetWithLayout
    {
        /// <summary>
        /// Maps the six standard NLog levels; Trace and Debug both become Verbose.
        /// </summary>
        private static readonly IDictionary<LogLevel, TraceEventType> LogLevelMapping = new Dictionary<LogLevel, TraceEventType>
        {
            {LogLevel.Trace, TraceEventType.Verbose},
            {LogLevel.Debug, TraceEventType.Verbose},
            {LogLevel.Info, TraceEventType.Information},
            {LogLevel.Warn, TraceEventType.Warning},
            {LogLevel.Error, TraceEventType.Error},
            {LogLevel.Fatal, TraceEventType.Critical}
        };

        protected override void Write(LogEventInfo logEvent)
        {
            bool showUser = false;
            string category = null;

            if (logEvent.Properties.Any())
            {
                object showUserProps;
                if (logEvent.Properties.TryGetValue("ShowUser", out showUserProps))
                {
                    // Convert.ToBoolean accepts a bool or the strings "true" and "false" in any
                    // case. A string such as "yes" throws FormatException.
                    showUser = Convert.ToBoolean(showUserProps);
                }

                object categoryProps;
                if (logEvent.Properties.TryGetValue("Category", out categoryProps))
                {
                    category = categoryProps.ToString();
                }
            }

            // A missing or empty category leads AnLogging to use an empty category list.
            AnLogging.Log(logEvent.FormattedMessage, LogLevelMapping[logEvent.Level], showUser, logEvent.Exception, category);

            CacheItem(logEvent);
        }

        /// <summary>
        /// The last 20 messages (info and above) that have been logged, oldest first. 
        /// </summary>
        public static Queue<string> LastErrorsAndWarnings
        {
            get;
            private set;
        }

        static ANLoggingAdaptorTarget()
        {
            ANLoggingAdaptorTarget.LastErrorsAndWarnings = new Queue<string>();
        }

        private const int LogCacheSize = 20;

        private static void CacheItem(LogEventInfo logEvent)
        {
            if (logEvent.Level >= LogLevel.Info)
            {
                LastErrorsAndWarnings.Enqueue(logEvent.FormattedMessage);

                // Example: when a 21st Info-or-above message is enqueued, the count reaches 21 and
                // the oldest entry is removed, leaving the newest 20.
                if (LastErrorsAndWarnings.Count > LogCacheSize)
                {
                    LastErrorsAndWarnings.Dequeue();
                }
            }
        }
    }
}
