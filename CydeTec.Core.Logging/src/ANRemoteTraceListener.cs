using System.Collections.Generic;
using System.Diagnostics;
using CydeTec.Core.Logging.LoggingWebservice;
using CydeTec.Core.Utilities;
using EntLibLogging = Microsoft.Practices.EnterpriseLibrary.Logging;
using EntLibConfiguration = Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using System.Threading;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

namespace CydeTec.Core.Logging
{
    /// <summary>
    /// Use information logged in a trace listener to log information to the logging service
    /// </summary>
    [ConfigurationElementType(typeof(EntLibConfiguration.CustomTraceListenerData))]
    public class ANRemoteTraceListener : CustomTraceListener
    {
        /// <summary>
        /// Text written with Write and WriteLine builds up per managed thread id, and each thread's
        /// entry is removed when WriteLine ends the line.
        /// </summary>
        private readonly Dictionary<int, string> threadMessage = new Dictionary<int, string>();

        public override void Write(string msg)
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;
            appendMessage(threadId, msg);
        }

        public override void WriteLine(string msg)
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;
            appendMessage(threadId, msg);

            // A new service client is opened and closed for every line, so each WriteLine makes
            // its own service call.
            using (LoggingServiceClient logClient = new LoggingServiceClient())
            {
                logClient.LogMessage(msg);
                logClient.Close();
            }

            threadMessage.Remove(threadId);
        }

        //The trace listener interface does not currently call WriteLine with specific messages, they must be
        //appended before the TraceData method is called.  This method will take the message that is being written
        //today and append it to a specific thread so specific logging information is logged with the correct message
        //and any of the information logged is associated with the thread being used.
        private void appendMessage(int id, string msg)
        {
            string logMsg = threadMessage.ContainsKey(id) ? threadMessage[id] : string.Empty;
            logMsg += msg;
            threadMessage[id] = logMsg;
        }

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            // The lookup uses the trace event id, not a thread id, so it finds stored text only
            // when the event id equals the id of a thread that has written.
            string message = threadMessage.ContainsKey(id) ? threadMessage[id] : null;

            // When no Filter is set, nothing is sent at all, not even by the WriteLine fallback
            // below.
            if (this.Filter != null && this.Filter.ShouldTrace(eventCache, source, eventType, id, message, null, data, null))
            {
                if (data is EntLibLogging.LogEntry)
                {
                    EntLibLogging.LogEntry entry = (EntLibLogging.LogEntry)data;

                    using (LoggingServiceClient logClient = new LoggingServiceClient())
                    {
                        StackTrace st = new StackTrace();

                        LoggingServiceData serviceData = new LoggingServiceData()
                        {
                            Message = entry.Message,
                            Severity = eventType,
                            Source = System.Reflection.Assembly.GetExecutingAssembly().FullName,
                            Stacktrace = string.Format(StringUtilities.TrimStackTrace(st.ToString(), 8))
                        };

                        logClient.Log(serviceData);
                        logClient.Close();
                    }
                }
                else
                {
                    // Data that is not a LogEntry goes through WriteLine, which also adds its text
                    // to the calling thread's stored message before sending it.
                    WriteLine(data);
                }

            }
        }
    }
}
