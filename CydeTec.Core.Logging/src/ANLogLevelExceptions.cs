/*
 * Defines five severity-named entry types that add nothing to ANLogEntry except their type, which
 * ToString prints first, so a rendered entry shows its level by name. Each type has the same four
 * constructors, and all of them pass straight to the base. They take an optional inner exception
 * and an optional detail string. When the detail is given, it replaces the captured stack trace.
 */
using System;

namespace CydeTec.Core.Logging
{
	/// <summary>
	/// Without a detail argument, the base captures the stack from inside its own constructor, so
	/// this constructor's frame is part of the lines that the base's fixed trim counts remove.
	/// Adding another layer of constructors would shift which frames remain.
	/// </summary>
	public class CriticalEntry : ANLogEntry
    {
        /// <summary>
        /// The detail becomes the StackTrace text as it is, and no stack is captured.
        /// </summary>
        public CriticalEntry(string message, Exception inex,string detail) :
            base(message, inex, detail)
        {
        }

        public CriticalEntry(string message, string detail) :
            base(message, detail)
        {
        }

        public CriticalEntry(string message, Exception inex) :
            base(message, inex)
        {
        }

        public CriticalEntry(string message) :
            base(message)
        {
        }
    }

    public class ErrorEntry : ANLogEntry
    {
        public ErrorEntry(string message, Exception inex, string detail) :
            base(message, inex, detail)
        {
        }

        public ErrorEntry(string message, string detail) :
            base(message, detail)
        {
        }

        public ErrorEntry(string message, Exception inex) :
            base(message, inex)
        {
        }

        public ErrorEntry(string message) :
            base(message)
        {
        }
    }

    public class WarningEntry : ANLogEntry
    {
        public WarningEntry(string message, Exception inex, string detail) :
            base(message, inex, detail)
        {
        }

        public WarningEntry(string message, string detail) :
            base(message, detail)
        {
        }

        public WarningEntry(string message, Exception inex) :
            base(message, inex)
        {
        }

        public WarningEntry(string message) :
            base(message)
        {
        }
    }

    public class InformationEntry : ANLogEntry
    {
        public InformationEntry(string message, Exception inex, string detail) :
            base(message, inex, detail)
        {
        }

        public InformationEntry(string message, string detail) :
            base(message, detail)
        {
        }

        public InformationEntry(string message, Exception inex) :
            base(message, inex)
        {
        }

        public InformationEntry(string message) :
            base(message)
        {
        }
    }

    /// <summary>
    /// None of these types carries a TraceEventType. The severity used for logging is passed
    /// separately, as in AnLogging.Log.
    /// </summary>
    public class VerboseEntry : ANLogEntry
    {
        public VerboseEntry(string message, Exception inex, string detail) :
            base(message, inex, detail)
        {
        }

        public VerboseEntry(string message, string detail) :
            base(message, detail)
        {
        }

        public VerboseEntry(string message, Exception inex) :
            base(message, inex)
        {
        }

        public VerboseEntry(string message) :
            base(message)
        {
        }
    }

}
