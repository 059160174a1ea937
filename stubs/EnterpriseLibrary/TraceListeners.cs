// Stand-in for the Enterprise Library trace listener base classes that CydeTec.Core.Logging (004)
// derives from: CustomTraceListener and FlatFileTraceListener (writes formatted entries to a
// text file). Written from the callers; not the vendor's code.
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners
{
    /// <summary>
    /// Base of listeners built from custom listener configuration; carries the formatter.
    /// </summary>
    public abstract class CustomTraceListener : TraceListener
    {
        public ILogFormatter Formatter { get; set; }
    }

    /// <summary>
    /// Writes each entry, formatted and framed by the header and footer lines, to a text file (or
    /// to the stream or writer given). A file is opened for appending on the first write, and its
    /// folder is created when missing.
    /// </summary>
    public class FlatFileTraceListener : TextWriterTraceListener
    {
        private readonly string _fileName;
        private readonly string _header;
        private readonly string _footer;

        public FlatFileTraceListener(string fileName) : this(fileName, null, null, null) { }

        public FlatFileTraceListener(string fileName, ILogFormatter formatter) : this(fileName, null, null, formatter) { }

        public FlatFileTraceListener(string fileName, string header, string footer) : this(fileName, header, footer, null) { }

        public FlatFileTraceListener(string fileName, string header, string footer, ILogFormatter formatter)
        {
            _fileName = fileName;
            _header = header;
            _footer = footer;
            Formatter = formatter;
        }

        public FlatFileTraceListener(string fileName, string name) : this(fileName, name, (ILogFormatter)null) { }

        public FlatFileTraceListener(string fileName, string name, ILogFormatter formatter) : this(fileName, null, null, formatter)
        {
            Name = name;
        }

        public FlatFileTraceListener(FileStream stream) : this(stream, (ILogFormatter)null) { }

        public FlatFileTraceListener(FileStream stream, ILogFormatter formatter) : base(stream)
        {
            Formatter = formatter;
        }

        public FlatFileTraceListener(FileStream stream, string name) : this(stream, name, null) { }

        public FlatFileTraceListener(FileStream stream, string name, ILogFormatter formatter) : base(stream, name)
        {
            Formatter = formatter;
        }

        public FlatFileTraceListener(StreamWriter writer) : this(writer, (ILogFormatter)null) { }

        public FlatFileTraceListener(StreamWriter writer, ILogFormatter formatter) : base(writer)
        {
            Formatter = formatter;
        }

        public FlatFileTraceListener(StreamWriter writer, string name) : this(writer, name, null) { }

        public FlatFileTraceListener(StreamWriter writer, string name, ILogFormatter formatter) : base(writer, name)
        {
            Formatter = formatter;
        }

        public ILogFormatter Formatter { get; set; }

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            if (Filter != null && !Filter.ShouldTrace(eventCache, source, eventType, id, null, null, data, null))
            {
                return;
            }

            if (!string.IsNullOrEmpty(_header))
            {
                WriteLine(_header);
            }
            var entry = data as LogEntry;
            WriteLine(entry != null && Formatter != null ? Formatter.Format(entry) : data?.ToString());
            if (!string.IsNullOrEmpty(_footer))
            {
                WriteLine(_footer);
            }
        }

        public override void Write(string message)
        {
            EnsureWriter();
            base.Write(message);
        }

        public override void WriteLine(string message)
        {
            EnsureWriter();
            base.WriteLine(message);
        }

        public override void Flush()
        {
            Writer?.Flush();
        }

        private void EnsureWriter()
        {
            if (Writer == null && !string.IsNullOrEmpty(_fileName))
            {
                var folder = Path.GetDirectoryName(Path.GetFullPath(_fileName));
                Directory.CreateDirectory(folder);
                Writer = new StreamWriter(new FileStream(_fileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = true };
            }
        }
    }
}
