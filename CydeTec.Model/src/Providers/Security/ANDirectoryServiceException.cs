/*
 * Exception type that carries only a message and an optional inner cause, both passed to the base
 * Exception.
 */
using System;

namespace CydeTec.Model.Providers.Security
{
    [Serializable]
    public class ANDirectoryServiceException : Exception
    {
        public ANDirectoryServiceException(string message)
            : base(message) { }
        public ANDirectoryServiceException(string message, Exception innerEx)
            : base(message, innerEx) { }
    }
}
