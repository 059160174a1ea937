/*
 * Tests log through NLog and then read what the configured listeners wrote, to check which entries
 * arrive and how they are formatted. Parallel runs are disabled assembly-wide because the tests
 * share one logging configuration, the flat file, Console.Out and static state such as
 * LastErrorsAndWarnings. Unique appends a GUID so each assertion finds its own entry in a flat
 * file that no test clears.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.ServiceModel.Configuration;
using CydeTec.Core.Logging;
using LoggingServiceStandIn;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using NLog;
using NLog.Config;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CydeTec.Core.Logging.Tests
{
    /// <summary>
    /// NLog -> ANLoggingAdaptor -> the listeners App.config names (flat file, console, and the
    /// remote service for Critical entries).
    /// </summary>
    public class LoggingTests
    {
        private static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
        private readonly Logger _log;

        public LoggingTests()
        {
            // xUnit builds a new instance for each test, so this check loads Logging.nlog.config
            // only while the adaptor target is not yet the first target, keeping one configuration
            // for the whole run.
            if (!(LogManager.Configuration?.AllTargets.FirstOrDefault() is ANLoggingAdaptorTarget))
            {
                LogManager.Configuration = new XmlLoggingConfiguration(Path.Combine(Folder, "Logging.nlog.config"));
            }
            _log = LogManager.GetLogger("LoggingTests");
        }

        private static string FlatFile()
        {
            // The file name comes from the single FlatFileTraceListenerData in the Enterprise
            // Library settings; Single throws if there are none or several.
            var fileName = LoggingSettings.GetLoggingSettings(ConfigurationSourceFactory.Create())
                .TraceListeners.OfType<FlatFileTraceListenerData>().Single().FileName;
            // FileShare.ReadWrite lets the file be read while the listener still holds it open for
            // writing.
            using (var reader = new StreamReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }

        private static string Unique(string text)
        {
            return text + " " + Guid.NewGuid().ToString("N");
        }

        [Fact]
        public void NLogMessageReachesTheFlatFile()
        {
            var message = Unique("share scanned");
            _log.Info(message);

            // Info is written with the "Information" severity ahead of the message.
            Assert.Contains("Information: " + message, FlatFile());
        }

        [Fact]
        public void ConsoleListenerWritesTheFormattedEntry()
        {
            var message = Unique("folder skipped");
            var console = new StringWriter();
            var original = Console.Out;
            // Console.Out is restored in finally, so later tests keep the real console even if
            // logging throws.
            Console.SetOut(console);
            try
            {
                _log.Warn(message);
            }
            finally
            {
                Console.SetOut(original);
            }

            Assert.Contains("Warning: " + message, console.ToString());
        }

        [Fact]
        public void RemoteListenerMessageReachesTheLoggingService()
        {
            var client = (ClientSection)ConfigurationManager.GetSection("system.serviceModel/client");
            var serviceFile = Path.Combine(Folder, "remote-service.log");
            File.Delete(serviceFile);
            var message = Unique("service stopped");

            using (new LoggingServiceHost(client.Endpoints[0].Address, serviceFile))
            {
                // Fatal is logged while the host is open, so the Critical entry has somewhere to
                // go before the host is disposed.
                _log.Fatal(message);
            }

            Assert.Contains("Critical: " + message, File.ReadAllText(serviceFile));
        }

        [Fact]
        public void PerformanceTracingWritesNothingWhileTurnedOff()
        {
            var message = Unique("loaded");
            // With performance tracing off, the start call hands back key 0. None of the four
            // performance calls writes the message, including a raw event tagged with the
            // TracePerformance category.
            _log.TracePerformanceStart("Loader", out var key, message);
            _log.TracePerformanceEnd(key);
            _log.TracePerformance(message);
            _log.Log(new LogEventInfo(LogLevel.Trace, _log.Name, message) { Properties = { ["Category"] = ANLoggingCategory.TracePerformance } });

            Assert.Equal(0, key);
            Assert.DoesNotContain(message, FlatFile());
        }

        [Fact]
        public void LastErrorsAndWarningsKeepsTheNewestTwentyAtInfoAndAbove()
        {
            // Logging m0 to m24 and then a Debug entry leaves m5 to m24. So only the newest twenty
            // are kept, and Debug never enters the list.
            for (var i = 0; i < 25; i++)
            {
                _log.Info("m" + i);
            }
            _log.Debug("debug only");

            Assert.Equal(Enumerable.Range(5, 20).Select(i => "m" + i), ANLoggingAdaptorTarget.LastErrorsAndWarnings);
        }

        [Fact]
        public void WarnOnceLogsAMessageOnce()
        {
            var message = Unique("quota nearly reached");
            _log.WarnOnce(message);
            _log.WarnOnce(message);

            var text = FlatFile();
            // A first and last index that are equal, together with Contains, mean the message was
            // written exactly once.
            Assert.Equal(text.IndexOf(message, StringComparison.Ordinal), text.LastIndexOf(message, StringComparison.Ordinal));
            Assert.Contains("Warning: " + message, text);
        }

        /// <summary>
        /// Trace and Debug both become Verbose, and Fatal becomes Critical. The other levels map
        /// one to one.
        /// </summary>
        [Theory]
        [InlineData("Trace", "Verbose")]
        [InlineData("Debug", "Verbose")]
        [InlineData("Info", "Information")]
        [InlineData("Warn", "Warning")]
        [InlineData("Error", "Error")]
        [InlineData("Fatal", "Critical")]
        public void NLogLevelsMapToTraceSeverities(string level, string severity)
        {
            var message = Unique("level check");
            _log.Log(LogLevel.FromString(level), message);

            Assert.Contains(severity + ": " + message, FlatFile());
        }

        [Fact]
        public void ShowUserMessageReachesTheObserver()
        {
            string shown = null;
            EventHandler<MessageLoggedEventArgs> handler = (sender, e) => shown = e.Message;
            // The static event is unsubscribed in finally so the handler cannot outlive the test.
            LogObserver.MessageLoggedEvent += handler;
            try
            {
                // showUser: true sends the message to LogObserver subscribers with its text
                // unchanged.
                _log.InfoMilestone("milestone reached", showUser: true);
            }
            finally
            {
                LogObserver.MessageLoggedEvent -= handler;
            }

            Assert.Equal("milestone reached", shown);
        }
    }
}
