using System;
using System.Collections;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Security.Principal;
using System.Threading;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using CydeTec.Core.Logging.Properties;

namespace CydeTec.Core.Logging
{
    /// <summary>
    /// A wrapper around the Enterprise Library that adds exception and stack trace details when logging.
    /// </summary>
    internal class AnLogging
    {
        #region Private Fields

        /// <summary>
        /// Serialises every write through Log so entries are built and written one at a time.
        /// </summary>
        private static readonly object LogLock = new object();
        private static readonly object LogOnceDictionaryLock = new object();
        /// <summary>
        /// Holds LogOnce keys for the life of the process; guarded by LogOnceDictionaryLock.
        /// </summary>
        private static readonly IDictionary logOnceHistory = new Dictionary<string, bool>();

        // Performance
        /// <summary>
        /// Determines if the SettingsChanged event has been hooked up.
        /// </summary>
        private static bool _performanceTraceSettingLoaded;
        /// <summary>
        /// Determines if the Performance Trace messages should be logged (enabled).
        /// </summary>
        private static bool _performanceTraceEnabled;

        #endregion

        /// <summary>
        /// Sets the file the flat file listener logs to.
        /// </summary>
        /// <param name="fileName">The filename to log all calls to.</param>
        public static void SetNewLogFileByName(string fileName)
        {
            // Must run before the first flat file listener is built, and only once with a
            // non-empty name; a second call throws.
            ANFlatFileTraceListener.FileName = fileName;
        }

        #region Public Methods

        public static void Log(string message, TraceEventType severity, bool showUser, Exception ex)
        {
            // An empty category list means no category filtering in CanLog.
            Log(message, severity, showUser, ex, new List<string>());
        }

        public static void Log(string message, TraceEventType severity, bool showUser, Exception ex, string category)
        {
            var categories = new List<string>();
            // A null or empty category is dropped rather than added as a category.
            if (!String.IsNullOrEmpty(category))
            {
                categories.Add(category);
            }

            Log(message, severity, showUser, ex, categories);
        }


        /// <summary>
        /// Writes the specified message to all of the log destinations.
        /// </summary>
        /// <param name="message">The information message to log.</param>
        /// <param name="severity">The logging severity level.</param>
        /// <param name="showUser">Whether or not to show the message to the user within the user interface.</param>
        /// <param name="ex">Exception to be logged (optional)</param>
        /// <param name="categories">Categories the logged message is related to</param>
        public static void Log(string message, TraceEventType severity, bool showUser, Exception ex, ICollection<string> categories)
        {
            try
            {
                lock (LogLock)
                {
                    // When logging is disabled nothing is written, but the finally block still
                    // notifies the user if asked.
                    if (Logger.IsLoggingEnabled())
                    {
                        // Create the collection of properties to log
                        LogEntry entry = new LogEntry();

                        // Determine if any special action needs to be taken before the logging process
                        if (severity == TraceEventType.Warning ||
                            severity == TraceEventType.Error ||
                            severity == TraceEventType.Critical)
                        {
                            // Application version and framework version are attached only for
                            // Warning, Error and Critical.
                            AddApplicationDetails(entry.ExtendedProperties);
                        }

                        if (ex != null)
                        {
                            // This changes ex.Data on the exception and its inner exceptions, so
                            // the details travel with the exception object.
                            AddExceptionDetails(ex);

                            // Stash the actual exception in to the log entry collection so that other listeners can inspect it more closely and act accordingly
                            entry.ExtendedProperties.Add("LoggedException", ex);
                        }

                        // Add categories
                        foreach (var c in categories)
                        {
                            entry.Categories.Add(c);
                        }

                        // Ensure the message is within the acceptable data limits for the event logs, which is 32766 bytes (not 32K)
                        if (message.Length > 9950)
                        {
                            message = message.Remove(9950, (message.Length - 9950));
                            message = message + Environment.NewLine + "[truncated]";
                        }

                        // Set up the log entry's details
                        entry.Severity = severity;
                        entry.Message = message;

                        // The managed thread id is added for every severity.
                        AddThreadDetails(entry.ExtendedProperties);

                        // Log the details
                        try
                        {
                            // Performance-trace messages are dropped here unless enabled in
                            // settings.
                            if (CanLog(categories))
                            {
                                Logger.Write(entry);
                            }
                        }
                        catch (Win32Exception einner)
                        {
                            // Native code 1502 is reported as a full event log. Either way the
                            // explanation goes only into the text shown to the user, not into the
                            // log.
                            if (einner.NativeErrorCode == 1502)
                            {
                                message = message + Environment.NewLine + "The Event Log is full, so details could not be logged. You can empty your " + Environment.NewLine + "Event Log by choosing Clear All Events in the Windows Event Viewer application." + Environment.NewLine + (ex == null ? "No exception was recorded." : ex.Message);
                            }
                            else
                            {
                                message = message + Environment.NewLine + "No details could be logged. Check the configuration file contains correct information." + Environment.NewLine + (ex == null ? "No exception was recorded." : ex.Message);
                            }
                        }
                        catch (Exception)
                        {
                            message = message + Environment.NewLine + "No details could be logged. Check the configuration file contains correct information." + Environment.NewLine + (ex == null ? "No exception was recorded." : ex.Message);
                        }
                    }
                }
            }
            catch (Exception eouter)
            {
                // Failures are never rethrown. The reason is appended to the message so a user
                // notification can show it.
                message = message + Environment.NewLine + "The logging API failed (" + eouter.Message + "). Check the configuration file contains correct information." + Environment.NewLine + (ex == null ? "No exception was recorded." : ex.Message);
            }
            finally
            {
                // Runs on every path, including disabled logging and failed writes, so a
                // user-facing message is always raised when showUser is set.
                if (showUser)
                {
                    // Used to display messages in client apps that have UIs.
                    LogObserver.RaiseMessageLoggedEvent(message);
                }
            }
        }

        /// <summary>
        /// Performs one-time setup actions before logging can occur.
        /// </summary>
        /// <remarks>
        /// For highly secure event logs, you may need to turn on autologon and have ASP.NET be part of 
        /// an application group before running this method and the method that creates the event source.
        /// </remarks>
        public static void SetupEventLogSources()
        {
            // Get an enumerator for all of the listeners in the current configuration
            var loggingSettings = LoggingSettings.GetLoggingSettings(ConfigurationSourceFactory.Create());
            // Only listeners whose type is FormattedEventLogTraceListener get an event source,
            // registered under that type name in the Application log. Errors such as missing
            // rights are ignored.
            foreach (TraceListenerData item in loggingSettings.TraceListeners)
            {
                // Note that the Source name MUST match the name of the trace listener classs that is acting as the
                // event source
                string listenerName = item.Type.Name;
                if (listenerName.Equals("FormattedEventLogTraceListener"))
                {
                    try
                    {
                        if (!EventLog.SourceExists(listenerName))
                        {
                            EventLog.CreateEventSource(listenerName, "Application");
                        }
                    }
                    catch
                    {
                        // Do nothing
                    }
                }
            }
        }


        #endregion

        #region Handy Methods

        private static void AddApplicationDetails(IDictionary<string, object> dic)
        {
            // FileVersion never throws, so building these details does not break the log call.
            dic.Add("Application version number", ANApplicationInfo.FileVersion);
            dic.Add("Net Framework Version", Environment.Version);
        }

        private static void AddThreadDetails(IDictionary<string, object> dic)
        {
            dic.Add("Thread Id:", Thread.CurrentThread.ManagedThreadId);
        }

        private static void AddExceptionDetails(Exception ex)
        {
            var identity = WindowsIdentity.GetCurrent();
            // Each key is checked first because Data.Add throws on a duplicate key and the same
            // exception may be logged more than once.
            if (identity != null && !ex.Data.Contains("Windows Identity"))
            {
				ex.Data.Add("Windows Identity", identity.Name);
            }

            if (ex.InnerException != null)
            {
                // Only a direct self-reference is caught; otherwise recursion walks the whole
                // inner-exception chain.
                if (ex == ex.InnerException)
                {
                    //Uh oh, something is wrong...
					ex.Data.Add("InnerException", "***Self Reference!***");
				}
                else
                {
                    AddExceptionDetails(ex.InnerException);
                }
            }

            //Add extra custom details for some exceptions
            if (ex is System.Data.SqlClient.SqlException)
            {
                var exRef = ex as System.Data.SqlClient.SqlException;
                // Procedure name and line number are added together, and only when a procedure
                // name is present.
                if (!string.IsNullOrEmpty(exRef.Procedure) && !exRef.Data.Contains("DB Procedure Name"))
                {
                    exRef.Data.Add("DB Procedure Name", exRef.Procedure);
                    exRef.Data.Add("DB Procedure Line Number", exRef.LineNumber);
                }
                if (!exRef.Data.Contains("SQL Error Number"))
                {
                    exRef.Data.Add("SQL Error Number", exRef.Number);
                }
                if (!string.IsNullOrEmpty(exRef.Server) && !exRef.Data.Contains("SQL Server"))
                {
                    exRef.Data.Add("SQL Server", exRef.Server);
                }
                if (!string.IsNullOrEmpty(exRef.Source) && !exRef.Data.Contains("DB Source/Provider"))
                {
                    exRef.Data.Add("DB Source/Provider", exRef.Source);
                }
                if (!exRef.Data.Contains("DB State"))
                {
                    exRef.Data.Add("DB State", exRef.State);
                }
                // Errors are numbered from 1 in collection order, e.g. "SQL Server Error (1)",
                // "SQL Server Error (2)".
                var x = 1;
                foreach (System.Data.SqlClient.SqlError item in exRef.Errors)
                {
                    var itemKey = string.Format("SQL Server Error ({0})", x++);
                    if (!exRef.Data.Contains(itemKey))
                    {
                        exRef.Data.Add(itemKey, item.Message);
                    }
                }
            }
        }

        #endregion

        #region Public convenience methods

        public static void Log(string message, TraceEventType severity)
        {
            Log(message, severity, false, null);
        }

        public static void LogError(string message)
        {
            Log(message, TraceEventType.Error);
        }

        public static void LogError(string message, bool showUser)
        {
            Log(message, TraceEventType.Error, showUser, null);
        }

        public static void LogError(string message, bool showUser, Exception ex)
        {
            Log(message, TraceEventType.Error, showUser, ex);
        }

        public static void LogError(string message, Exception ex)
        {
            Log(message, TraceEventType.Error, false, ex);
        }

        /// <summary>
        /// The message is a composite format string; a mismatch with arg throws FormatException
        /// before anything is logged.
        /// </summary>
        public static void LogError(string message, params object[] arg)
        {
            Log(string.Format(message, arg), TraceEventType.Error);
        }

        public static void LogWarning(string message)
        {
            Log(message, TraceEventType.Warning);
        }

        public static void LogWarning(string message, bool showUser)
        {
            Log(message, TraceEventType.Warning, showUser, null);
        }

        public static void LogInfo(string message)
        {
            Log(message, TraceEventType.Information);
        }

        public static void LogInfo(string message, bool showUser)
        {
            Log(message, TraceEventType.Information, showUser, null);
        }

        public static void LogDebug(string message)
        {
            Log(message, TraceEventType.Verbose);
        }

        /// <summary>
        /// Log message only once and ignores 
        /// the same messages
        /// </summary>
        public static void LogOnce(string message, TraceEventType severity, bool showUser, Exception ex, string logOnceKey)
        {
            try
            {
                lock (LogOnceDictionaryLock)
                {
                    // The key is recorded before logging, so a failed Log call still counts as
                    // logged. All exceptions, including a null key, are swallowed.
                    if (logOnceHistory.Contains(logOnceKey)) return;
                    logOnceHistory.Add(logOnceKey, true);
                }
                Log(message, severity, showUser, ex);
            }
            catch
            {}
        }

        public static void LogOnce(string message, TraceEventType severity, bool showUser, Exception ex)
        {
            // The message text itself serves as the key, so identical texts are logged once.
            LogOnce(message, severity, showUser, ex, message);
        }
        #endregion

        /// <summary>
        /// Sees if logging should be performed based on the current settings and the log category
        /// </summary>
        private static bool CanLog(IEnumerable<string> categories)
        {
            // The setting is read once and cached; later changes are not seen. Callers hold
            // LogLock, so the load does not race.
            if (!_performanceTraceSettingLoaded)
            {
                _performanceTraceEnabled = Settings.Default.UsePerformanceLogging;
                _performanceTraceSettingLoaded = true;
            }
            // Compares against the enum member's name as a string, so the category text must match
            // it exactly.
            return !categories.Contains(ANLoggingCategory.TracePerformance.ToString()) || _performanceTraceEnabled;
        }

    }
}
