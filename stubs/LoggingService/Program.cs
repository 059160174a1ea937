// Stand-in program for the remote logging web service (see FileLoggingService.cs).
using System;
using System.Configuration;
using System.Threading;

namespace LoggingServiceStandIn
{
    /// <summary>
    /// LoggingService.exe [address] [log file]: serves until stopped (Ctrl+C or kill).
    /// Defaults come from appSettings "address" and "logFile".
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var address = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["address"];
            var logFile = args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["logFile"];
            using (new LoggingServiceHost(new Uri(address), logFile))
            {
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };
                Console.WriteLine("Logging service on " + address + ", writing to " + logFile);
                stop.WaitOne();
            }
        }
    }
}
