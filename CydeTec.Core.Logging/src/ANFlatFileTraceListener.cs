/*
 * Writes a flat log file whose name is held in one static value that all instances share and that
 * accepts a non-empty value only once. Each constructor first lets the base listener run and then
 * deletes any existing file at the shared name, so every run starts with an empty log. The
 * constructors that take a file name give the static name precedence. The base opens the static
 * name when one is set, and otherwise opens the passed name, which then becomes the static name.
 * The name can be set ahead of construction through FileName, as AnLogging.SetNewLogFileByName
 * does, and ANFlatFileTraceListenerAssembler builds instances from configuration through the
 * four-argument constructor.
 */
using System.IO;
using System;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.ObjectBuilder2;

namespace CydeTec.Core.Logging
{
	[ConfigurationElementType(typeof(FlatFileTraceListenerData))]
	internal class ANFlatFileTraceListener : FlatFileTraceListener
	{
        /// <summary>
        /// Shared by every instance in the process; null or empty means that no name has been
        /// chosen yet.
        /// </summary>
        private static string staticFileName;

	    #region Public Constructors

	    /// <summary>
        /// Gets or sets the filename value to use for logging. This property must be set before the class is initialized.
        /// </summary>
        public static string FileName { 
            get { return ANFlatFileTraceListener.staticFileName; }
            set
            {
                // Only a non-empty current value blocks assignment. While the value is null or
                // empty it can be overwritten, even with another empty value.
                if (!string.IsNullOrEmpty(staticFileName))
                {
                    throw new ApplicationException("The file name can only be set once, and must be set before the class is constructed.");
                }
                staticFileName = value;
            }
        }

        /// <summary>
        /// Uses only the static FileName, which must be set before construction; the check below
        /// rejects an empty name.
        /// </summary>
        public ANFlatFileTraceListener() : base(FileName)
        {
            //Delete old logs
            if (string.IsNullOrEmpty(FileName))
            {
                throw new ApplicationException("The file name has not been defined.");
            }

            // Removes the log from an earlier run. File.Exists returns false for a null or empty
            // name, so nothing is deleted in that case.
            if (File.Exists(FileName))
            {
                File.Delete(FileName);
            }
        }

        public ANFlatFileTraceListener(ILogFormatter formatter)
            : base(FileName,formatter)
        {
            //Delete old logs
            if (string.IsNullOrEmpty(FileName))
            {
                throw new ApplicationException("The file name has not been defined.");
            }

            if (File.Exists(FileName))
            {
                File.Delete(FileName);
            }
        }

        /// <summary>
        /// The stream decides where the output goes, but the delete still targets the static
        /// FileName. That may be a different file, and nothing is deleted when no name is set.
        /// </summary>
        public ANFlatFileTraceListener(FileStream stream, ILogFormatter formatter)
            : base(stream,formatter)
        {
            //Delete old logs
            if (File.Exists(FileName))
            {
                File.Delete(FileName);
            }
        }

        public ANFlatFileTraceListener(FileStream stream)
            : base(stream)
        {
            //Delete old logs
            if (File.Exists(FileName))
            {
                File.Delete(FileName);
            }
        }

        public ANFlatFileTraceListener(StreamWriter writer, ILogFormatter formatter)
            : base(writer,formatter)
        {
            //Delete old logs
            if (File.Exists(FileName))
            {
                File.Delete(FileName);
            }
        }

        public ANFlatFileTraceListener(StreamWriter writer)
            : base(writer)
        {
            //Delete old logs
            if (File.Exists(FileName))
            {
                File.Delete(FileName);
            }
        }
        /// <summary>
        /// When a static name is already set, the base opens that name and the assignment below
        /// throws, because the setter accepts only one non-empty value. When no name is set, the
        /// passed name is used and stored, so this overload succeeds only while the static name is
        /// still empty.
        /// </summary>
        public ANFlatFileTraceListener(string fileName, ILogFormatter formatter)
            : base(string.IsNullOrEmpty(ANFlatFileTraceListener.FileName) ? fileName : ANFlatFileTraceListener.FileName, formatter)
        {
            ANFlatFileTraceListener.FileName = fileName;
            //Delete old logs
            if (File.Exists(FileName))
            {
                File.Delete(FileName);
            }
        }

        /// <summary>
        /// Follows the same rule as the overload above: it succeeds only when no static name has
        /// been set yet.
        /// </summary>
        public ANFlatFileTraceListener(string fileName)
            : base(string.IsNullOrEmpty(ANFlatFileTraceListener.FileName) ? fileName : ANFlatFileTraceListener.FileName)
        {
            ANFlatFileTraceListener.FileName = fileName;
            //Delete old logs
            if (File.Exists(FileName))
            {
                File.Delete(FileName);
            }
        }

        /// <summary>
        /// Unlike the two overloads above, this one stores the passed name only when none is set,
        /// so an existing static name wins without an exception. Example: with FileName "a.log" and
        /// fileName "b.log", the base opens a.log, and a.log is the file deleted.
        /// </summary>
        public ANFlatFileTraceListener(string fileName, string header, string footer, ILogFormatter formatter)
            : base(string.IsNullOrEmpty(ANFlatFileTraceListener.FileName) ? fileName : ANFlatFileTraceListener.FileName, header, footer, formatter)
        {
            if (string.IsNullOrEmpty(FileName))
            {
                FileName = fileName;
            }

            //Delete old logs
            if (File.Exists(FileName))
            {
                File.Delete(FileName);
            }
        }

        public ANFlatFileTraceListener(string fileName, string header, string footer)
            : base(string.IsNullOrEmpty(ANFlatFileTraceListener.FileName) ? fileName : ANFlatFileTraceListener.FileName, header, footer)
        {
            if (string.IsNullOrEmpty(FileName))
            {
                FileName = fileName;
            }

            //Delete old logs
            if (File.Exists(FileName))
            {
                File.Delete(FileName);
            }
        }

        public ANFlatFileTraceListener(FileStream stream, string name, ILogFormatter formatter)
            : base(stream, name, formatter)
        {
            //Delete old logs
            if (File.Exists(FileName))
            {
                File.Delete(FileName);
            }
        }

        public ANFlatFileTraceListener(FileStream stream, string name)
            : base(stream, name)
        {
            //Delete old logs
            if (File.Exists(FileName))
            {
                File.Delete(FileName);
            }
        }

        private ANFlatFileTraceListener(StreamWriter writer, string name, ILogFormatter formatter)
            : base(writer, name, formatter)
        {
            //Delete old logs
            if (File.Exists(FileName))
            {
                File.Delete(FileName);
            }
        }
        public ANFlatFileTraceListener(StreamWriter writer, string name)
            : base(writer, name)
        {
            //Delete old logs
            if (File.Exists(FileName))
            {
                File.Delete(FileName);
            }
        }
        /// <summary>
        /// Follows the same precedence as the header and footer overload: the passed name is used
        /// and stored only when no static name exists.
        /// </summary>
        public ANFlatFileTraceListener(string fileName, string name, ILogFormatter formatter)
            : base(string.IsNullOrEmpty(ANFlatFileTraceListener.FileName) ? fileName : ANFlatFileTraceListener.FileName, name, formatter)
        {
            if (string.IsNullOrEmpty(FileName))
            {
                FileName = fileName;
            }

            //Delete old logs
            if (File.Exists(FileName))
            {
                File.Delete(FileName);
            }
        }

        public ANFlatFileTraceListener(string fileName, string name)
            : base(string.IsNullOrEmpty(ANFlatFileTraceListener.FileName) ? fileName : ANFlatFileTraceListener.FileName, name)
        {
            if (string.IsNullOrEmpty(FileName))
            {
                FileName = fileName;
            }

            //Delete old logs
            if (File.Exists(FileName))
            {
                File.Delete(FileName);
            }
        }

        #endregion

	}
}
