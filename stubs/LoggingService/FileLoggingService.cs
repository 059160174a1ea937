// Stand-in for the remote logging web service that CydeTec.Core.Logging (004) sends log entries
// to through LoggingServiceClient: serves 004's LoggingService contract over basicHttp on the
// address given (loopback) and appends every message it receives to a file.
using System;
using System.IO;
using System.ServiceModel;
using CydeTec.Core.Logging.LoggingWebservice;

namespace LoggingServiceStandIn
{
    /// <summary>
    /// Appends each received message to the log file, one entry per call.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class FileLoggingService : LoggingService
    {
        private readonly string _logFile;

        public FileLoggingService(string logFile)
        {
            _logFile = logFile;
        }

        public void LogMessage(string message)
        {
            Append("Message: " + message);
        }

        public void Log(LoggingServiceData data)
        {
            Append(data.Severity + ": " + data.Message + Environment.NewLine
                + "Source: " + data.Source + Environment.NewLine
                + "Stacktrace: " + data.Stacktrace);
        }

        private void Append(string text)
        {
            File.AppendAllText(_logFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + text + Environment.NewLine);
        }
    }

    /// <summary>
    /// Hosts the service on one address until disposed.
    /// </summary>
    public sealed class LoggingServiceHost : IDisposable
    {
        private readonly ServiceHost _host;

        public LoggingServiceHost(Uri address, string logFile)
        {
            _host = new ServiceHost(new FileLoggingService(logFile));
            _host.AddServiceEndpoint(typeof(LoggingService), new BasicHttpBinding(), address);
            _host.Open();
        }

        public void Dispose()
        {
            _host.Close();
        }
    }
}
