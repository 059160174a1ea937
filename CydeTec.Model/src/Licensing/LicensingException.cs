using System;

namespace CydeTec.Model.Licensing
{
    /// <summary>
    ///     Licensing Exception.
    /// </summary>
    public class LicensingException : Exception
    {
        /// <summary>
        ///     Licensing Exception.
        /// </summary>
        /// <param name="message"></param>
        public LicensingException(string message)
            : base(message)
        {
        }

        /// <summary>
        ///     Licensing Exception.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="inner"></param>
        public LicensingException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
