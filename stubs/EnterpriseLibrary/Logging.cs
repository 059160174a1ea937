// Stand-in for the Enterprise Library Logging entry point (Logger, LogEntry) that
// CydeTec.Core.Logging (004) calls. Logger.Write hands each entry to the trace listeners named in
// the application's "loggingConfiguration" section (see Configuration.cs). Written from the
// callers; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.ExceptionServices;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using Microsoft.Practices.ObjectBuilder2;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    /// <summary>
    /// One message to log, with its severity, categories and extra properties.
    /// </summary>
    public class LogEntry
    {
        public LogEntry()
        {
            TimeStamp = DateTime.Now;
            Message = string.Empty;
            Severity = TraceEventType.Information;
            Categories = new List<string>();
            ExtendedProperties = new Dictionary<string, object>();
        }

        public string Message { get; set; }

        public TraceEventType Severity { get; set; }

        public ICollection<string> Categories { get; set; }

        public IDictionary<string, object> ExtendedProperties { get; set; }

        public DateTime TimeStamp { get; set; }

        public override string ToString()
        {
            return new TextFormatter().Format(this);
        }
    }

    /// <summary>
    /// Writes log entries to the trace listeners the application's configuration names. The
    /// listeners are built once, on first use, each through the assembler its data type names.
    /// </summary>
    public static class Logger
    {
        private static readonly object Sync = new object();
        private static List<TraceListener> _listeners;

        /// <summary>
        /// True when the application's configuration has a logging section.
        /// </summary>
        public static bool IsLoggingEnabled()
        {
            return LoggingSettings.GetLoggingSettings(ConfigurationSourceFactory.Create()) != null;
        }

        /// <summary>
        /// Hands the entry to every configured listener (each listener applies its own filter).
        /// A listener that fails does not keep the entry from the others; the first failure is
        /// rethrown afterwards.
        /// </summary>
        public static void Write(LogEntry log)
        {
            lock (Sync)
            {
                if (_listeners == null)
                {
                    _listeners = BuildListeners(ConfigurationSourceFactory.Create());
                }

                ExceptionDispatchInfo failure = null;
                foreach (var listener in _listeners)
                {
                    try
                    {
                        listener.TraceData(new TraceEventCache(), log.Categories.FirstOrDefault() ?? string.Empty, log.Severity, 0, log);
                        listener.Flush();
                    }
                    catch (Exception ex)
                    {
                        failure = failure ?? ExceptionDispatchInfo.Capture(ex);
                    }
                }
                failure?.Throw();
            }
        }

        private static List<TraceListener> BuildListeners(IConfigurationSource source)
        {
            var settings = LoggingSettings.GetLoggingSettings(source);
            if (settings == null)
            {
                throw new InvalidOperationException("The configuration file has no loggingConfiguration section.");
            }

            var cache = new ConfigurationReflectionCache();
            var context = new BuilderContext();
            var listeners = new List<TraceListener>();
            foreach (var data in settings.TraceListeners)
            {
                var assemblerAttribute = cache.GetCustomAttribute<AssemblerAttribute>(data.GetType());
                if (assemblerAttribute == null)
                {
                    throw new InvalidOperationException("The listener data type " + data.GetType().FullName + " names no assembler.");
                }
                var assembler = (IAssembler<TraceListener, TraceListenerData>)Activator.CreateInstance(assemblerAttribute.AssemblerType);
                var listener = assembler.Assemble(context, data, source, cache);
                listener.Name = data.Name;
                listener.TraceOutputOptions = data.TraceOutputOptions;
                if (data.Filter.HasValue)
                {
                    listener.Filter = new EventTypeFilter(data.Filter.Value);
                }
                listeners.Add(listener);
            }
            return listeners;
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Formatters
{
    /// <summary>
    /// Turns a log entry into text.
    /// </summary>
    public interface ILogFormatter
    {
        string Format(LogEntry log);
    }

    /// <summary>
    /// Formats an entry through a template. Tokens: {timestamp}, {severity}, {message},
    /// {category}, {extendedProperties} (one "key - value" line each), {newline}, {tab}.
    /// </summary>
    public class TextFormatter : ILogFormatter
    {
        public const string DefaultTemplate = "Timestamp: {timestamp}{newline}Message: {message}{newline}Category: {category}{newline}Severity: {severity}{newline}Extended Properties: {extendedProperties}";

        private readonly string _template;

        public TextFormatter() : this(DefaultTemplate)
        {
        }

        public TextFormatter(string template)
        {
            _template = string.IsNullOrEmpty(template) ? DefaultTemplate : template;
        }

        public string Format(LogEntry log)
        {
            var properties = string.Concat(log.ExtendedProperties.Select(p => Environment.NewLine + p.Key + " - " + p.Value));
            return _template
                .Replace("{timestamp}", log.TimeStamp.ToString("yyyy-MM-dd HH:mm:ss.fff"))
                .Replace("{severity}", log.Severity.ToString())
                .Replace("{category}", string.Join(", ", log.Categories))
                .Replace("{extendedProperties}", properties)
                .Replace("{newline}", Environment.NewLine)
                .Replace("{tab}", "\t")
                .Replace("{message}", log.Message);
        }
    }
}
