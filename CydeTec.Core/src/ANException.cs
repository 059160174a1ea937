/*
 * Defines an exception hierarchy rooted in ApplicationException: a general type, one for missing
 * configuration, one for user-facing errors, and a user-facing variant that can carry locations.
 * Each type forwards its message and inner exception to its base.
 */
using System;
using System.Collections.Generic;

namespace CydeTec.Core
{
    public class ANException : ApplicationException
    {
        public ANException(string message, Exception innerException)
            : base(message, innerException) { }
        public ANException(string message)
            : base(message) { }
        /// <summary>
        /// The protected parameterless constructor lets subclasses chain without a message.
        /// </summary>
        protected ANException() : base() { }
    }

    public class ANExceptionMissingConfiguration : ANException
    {
        public ANExceptionMissingConfiguration(string message, Exception innerException)
            : base(message, innerException) { }
        public ANExceptionMissingConfiguration(string message)
            : base(message) { }
        protected ANExceptionMissingConfiguration() : base() { }
    }

    /// <summary>
    /// Base for errors meant to be shown to a user; ANLocationException builds on it.
    /// </summary>
    public class ANUserException : ANException
    {
        public ANUserException(string message, Exception innerException)
            : base(message, innerException) { }
        public ANUserException(string message)
            : base(message) { }
        protected ANUserException() : base() { }
    }

    public class ANLocationException : ANUserException
    {
        /// <summary>
        /// Stays null unless set by the constructor that takes locations or through the setter.
        /// </summary>
        public IEnumerable<string> Locations { get; set; }

        public ANLocationException(string message, Exception innerException)
            : base(message, innerException) { }

        public ANLocationException(string message) : base(message) { }

        public ANLocationException(string message, IEnumerable<string> locations)
            : base(message)
        {
            this.Locations = locations;
        }

        protected ANLocationException() : base() { }
    }
}
