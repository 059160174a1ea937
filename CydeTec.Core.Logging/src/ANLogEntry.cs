/*
 * Builds log entries as exceptions whose stack trace is captured when the entry is constructed,
 * not when it is thrown. Either TrimStacktrace drops the leading lines of that trace, or a text
 * supplied by the caller replaces it. ToString renders the type, the message, that trace and every
 * Data entry as indented key-value lines.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace CydeTec.Core.Logging
{
    public class ANLogEntry : ANException
    {
        /// <summary>
        /// Holds the text that StackTrace returns; each constructor sets it once.
        /// </summary>
        protected string _faketrace;

        #region Public Constructors

        public ANLogEntry(string message, Exception innerException) : base(message, innerException)
        {
            StackTrace st = new StackTrace();
            // With an inner exception, seven leading lines are dropped instead of eight. The inner
            // exception's own text is then appended on a new line after an "InnerException:"
            // label.
            if (innerException != null)
                _faketrace = String.Format("{0}{1}{2}{1}{3}", TrimStacktrace(st.ToString(), 7), Environment.NewLine, "InnerException:", innerException.ToString());
            else
                _faketrace = String.Format(TrimStacktrace(st.ToString(), 8));
        }

        public ANLogEntry(string message) : base(message)
        {
            StackTrace st = new StackTrace();
            _faketrace = String.Format(TrimStacktrace(st.ToString(), 8));
        }

        /// <summary>
        /// The override text becomes the whole StackTrace, and no stack is captured.
        /// </summary>
        public ANLogEntry(string message, Exception innerException, string stacktraceOverrride) : base(message,innerException)
        {
            _faketrace = stacktraceOverrride;
        }

        public ANLogEntry(string message, string stacktraceOverrride) : base(message)
        {
            _faketrace = stacktraceOverrride;
        }
        protected ANLogEntry()
        {
            StackTrace st = new StackTrace();
            _faketrace = String.Format(TrimStacktrace(st.ToString(), 8));
        }
        #endregion

        public override string StackTrace
        {
            get { return _faketrace; }
        }

        /// <summary>
        /// Removes the given number of leading lines from the stacktrace, so that the frames of the logging internals are left out.
        /// </summary>
        private string TrimStacktrace(string stack, int lines)
        {
            var trimmed=stack;
            // Each pass cuts the text up to and including the next newline. Example: for the text
            // A, B, C on three lines and lines equal to 2, the result is "C".
            for(;lines>0;lines--)
            {
                var pos = trimmed.IndexOf(Environment.NewLine);
                trimmed= trimmed.Substring(pos + Environment.NewLine.Length);
            }
            return trimmed;
        }

        public override string ToString()
        {
            var sb=new StringBuilder(String.Empty);

            // Data holds details such as those that AnLogging.AddExceptionDetails attaches, for
            // example the Windows identity or SQL error fields.
            foreach (var e in Data.Keys)
            {
                sb.AppendFormat("{0}{1}{2}: {3}", Environment.NewLine, "\t", e, Data[e]);
            }

            // The output starts with a newline, then the type and message, then the stack trace,
            // then "ExtendedProperties:" followed by one tab-indented line for each Data key.
            return String.Format("{0}{1}: {2}{0}{3}{0}ExtendedProperties:{4}", Environment.NewLine, this.GetType(), Message, StackTrace,sb.ToString());
        }
    }
}
