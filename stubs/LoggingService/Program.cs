// Stand-in program for the remote logging web service (see FileLoggingService.cs).
using System;
using System.Configuration;

namespace LoggingServiceStandIn
{
    /// <summary>
    /// LoggingService.exe [address] [log file]: serves until Enter is pressed or stdin closes.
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
                Console.WriteLine("Logging service on " + address + ", writing to " + logFile);
                Console.ReadLine();
            }
        }
    }
}
