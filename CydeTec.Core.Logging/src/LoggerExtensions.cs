using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NLog;
using NLog.Targets;
using CydeTec.Core.Logging.Properties;

namespace CydeTec.Core.Logging
{
    public static class LoggerExtensions
    {
        /// <summary>
        /// Keyed by the hash returned from TracePerformanceStart; an entry stays until
        /// TracePerformanceEnd removes it, so a start with no matching end stays in memory.
        /// </summary>
        private static readonly ConcurrentDictionary<int, (long ticks, string category, string message)> TraceLogTracker = new ConcurrentDictionary<int, (long, string, string)>();
        /// <summary>
        /// Grows by one entry per distinct warning text and is never cleared.
        /// </summary>
        private static readonly HashSet<String> LogOnceCache = new HashSet<string>();
        private static readonly object LogOnceCacheLock = new Object();

        private const string TraceMessageSeperator = "|";

        /// <summary>
        ///   Logs an error using NLog after formatting and displaying an alert notice and the user
        /// </summary>
        /// <param name="logger"> The logger. </param>
        /// <param name="message"> The message. </param>
        /// <param name="exception"> The exception. </param>
        public static void ErrorExceptionAndShowUser(this Logger logger, string message, Exception exception)
        {
            var logEvent = new LogEventInfo(LogLevel.Error, logger.Name, message);
            logEvent.Properties["ShowUser"] = true;
            logEvent.Exception = exception;

            logger.Log(logEvent);
        }

        /// <summary>
        /// Info message targeted for users.. Alerts the user after formatting the message
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="message"></param>
        public static void InfoAndShowUser(this Logger logger, string message)
        {
            var logEvent = new LogEventInfo(LogLevel.Info, logger.Name, message);
            logEvent.Properties["ShowUser"] = true;

            logger.Log(logEvent);
        }

        /// <summary>
        ///   Logs an error using NLog after formatting and displaying an alert notice and the user
        /// </summary>
        /// <param name="logger"> The logger. </param>
        /// <param name="message"> The message. </param>
        public static void ErrorAndShowUser(this Logger logger, string message)
        {
            var logEvent = new LogEventInfo(LogLevel.Error, logger.Name, message);
            logEvent.Properties["ShowUser"] = true;

            logger.Log(logEvent);
        }

        /// <summary>
        ///   Logs an info message for a milestone with and without displaying the message as an alert to the user
        /// </summary>
        /// <param name="logger"> The logger. </param>
        /// <param name="message"> The message. </param>
        /// <param name="showUser"> if set to <c> true </c> [show user]. </param>
        public static void InfoMilestone(this Logger logger, string message, bool showUser = false)
        {
            var logEvent = new LogEventInfo(LogLevel.Info, logger.Name, message);
            logEvent.Properties["ShowUser"] = showUser;
            logEvent.Properties["Category"] = ANLoggingCategory.Milestone;

            logger.Log(logEvent);
        }

        /// <summary>
        ///   Logs an info message for performance with and without displaying the message as an alert to the user
        /// </summary>
        /// <param name="logger"> The logger. </param>
        /// <param name="message"> The message. </param>
        public static void InfoPerformance(this Logger logger, string message)
        {
            var logEvent = new LogEventInfo(LogLevel.Info, logger.Name, message);
            logEvent.Properties["Category"] = ANLoggingCategory.Performance;

            logger.Log(logEvent);
        }

        /// <summary>
        ///   Logs a perfomance trace with supplied timings on a single log row
        /// </summary>
        /// <param name="logClass">
        ///   A simple form of logical groupings often Class/Method that is action being traced
        /// </param>
        /// <param name="message">Trace message</param>
        /// <param name="logger"> The logger. </param>
        public static void TracePerformance(this Logger logger, string message, string logClass = null)
        {
            if (!Settings.Default.UsePerformanceLogging)
            {
                return;
            }
            if (logClass == null)
            {
                logClass = "Default";
            }
            // Gives one pipe-separated row, for example "Default|Loaded|7" for class "Default",
            // message "Loaded" and thread 7.
            var strMessage = logClass + TraceMessageSeperator + message + TraceMessageSeperator + Thread.CurrentThread.ManagedThreadId;
            var logEvent = new LogEventInfo(LogLevel.Trace, logger.Name, strMessage);
            logEvent.Properties["Category"] = ANLoggingCategory.TracePerformance;

            logger.Log(logEvent);
        }

        /// <summary>
        ///   Logs the start of a performance trace so it is tracked. <see cref="TracePerformanceEnd" />
        ///   for more information
        /// </summary>
        /// <param name="logClass"> The log class. </param>
        /// <param name="message"> The message. </param>
        /// <param name="traceKey"> The trace key. </param>
        /// <param name="logger"> The logger. </param>
        public static void TracePerformanceStart(this Logger logger, string logClass, out int traceKey,
            string message = null)
        {
            // With the setting off, the key is 0 and nothing is stored, so a later
            // TracePerformanceEnd with 0 logs nothing.
            if (!Settings.Default.UsePerformanceLogging)
            {
                traceKey = 0;
                return;
            }

            var now = DateTime.Now.Ticks;
            // The key is a hash of start ticks, thread id and class; two starts that hash alike
            // keep only the first, because TryAdd does not overwrite.
            traceKey = string.Concat(now, Thread.CurrentThread.ManagedThreadId, logClass).GetHashCode();

            TraceLogTracker.TryAdd(traceKey, (now, logClass, message));
        }

        /// <summary>
        ///   Logs the trace end. This creates a log entry to be stored on the same line as teh class method and
        ///   have begin and end timings are stored with the log entry.
        /// </summary>
        /// <param name="logger"> The logger. </param>
        /// <param name="key"> The key. </param>
        /// <param name="message"> The message. </param>
        public static void TracePerformanceEnd(this Logger logger, int key, string message = null)
        {
            if (!Settings.Default.UsePerformanceLogging)
            {
                return;
            }

            // An unknown or already used key logs nothing, so calling End twice for one key writes
            // one row.
            if (TraceLogTracker.TryRemove(key, out var trace))
            {
                var startTime = new DateTime(trace.ticks);
                var duration = DateTime.Now - startTime;
                if (String.IsNullOrEmpty(message) && String.IsNullOrEmpty(trace.message))
                {
                    message = "No message supplied";
                }
                // A message given at start takes precedence over the one given at end.
                if (!String.IsNullOrEmpty(trace.message))
                {
                    message = trace.message;
                }
                // For example "Loader|0:00:01.5|done|7" for a 1.5 second span; the thread id is
                // the ending thread, which may differ from the starting one.
                var strMessage = trace.category + TraceMessageSeperator
                                 + duration.ToString("g") + TraceMessageSeperator + message + TraceMessageSeperator
                                 + Thread.CurrentThread.ManagedThreadId;

                var logEvent = new LogEventInfo(LogLevel.Trace, logger.Name, strMessage);
                logEvent.Properties["Category"] = ANLoggingCategory.TracePerformance;

                logger.Log(logEvent);
            }
        }

        public static void WarnOnce(this Logger logger, string message)
        {
            // HashSet is not safe to read while another thread writes to it, so the check is made under the lock
            lock (LogOnceCacheLock)
            {
                if (LogOnceCache.Contains(message))
                {
                    return;
                }

                LogOnceCache.Add(message);
                // The warning is written while the lock is held, so callers of WarnOnce on other
                // threads wait for the write.
                logger.Warn(message);
            }
        }
    }
}
