using System;
using System.IO;
using System.Linq;
using CydeTec.Core.Logging;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using NLog;
using NLog.Config;

namespace CydeTec.Examples
{
    /// <summary>
    /// Logging (004): NLog hands each message to the ANLoggingAdaptor target, which writes it
    /// through the trace listeners App.config names (flat file, console, remote service for
    /// errors). Prints the flat file and the cache of the last messages afterwards.
    /// </summary>
    public static class LoggingExample
    {
        public static void Run(string[] args)
        {
            LogManager.Configuration = new XmlLoggingConfiguration(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logging.nlog.config"));
            LogObserver.MessageLoggedEvent += (sender, e) => Console.WriteLine("[shown to the user] " + e.Message);
            var log = LogManager.GetLogger("LoggingExample");

            log.Info("Scan of share {0} started", @"\\server\share");
            log.WarnOnce("Folder could not be read, skipped");
            log.WarnOnce("Folder could not be read, skipped");
            try
            {
                throw new InvalidOperationException("Disk quota exceeded");
            }
            catch (Exception ex)
            {
                log.ErrorExceptionAndShowUser("Copying the report failed", ex);
            }
            LogManager.Flush();

            var logFile = LoggingSettings.GetLoggingSettings(ConfigurationSourceFactory.Create())
                .TraceListeners.OfType<FlatFileTraceListenerData>().First().FileName;
            Console.WriteLine();
            Console.WriteLine("Flat file " + Path.GetFullPath(logFile) + ":");
            Console.WriteLine(File.ReadAllText(logFile));
            Console.WriteLine("LastErrorsAndWarnings:");
            foreach (var message in ANLoggingAdaptorTarget.LastErrorsAndWarnings)
            {
                Console.WriteLine("  " + message);
            }
        }
    }
}
