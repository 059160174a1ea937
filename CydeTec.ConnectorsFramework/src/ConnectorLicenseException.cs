/*
 * Signals a licensing failure in a connector; because it derives from ConnectorException, handlers
 * for that base type also catch it.
 */
using System;
using System.Runtime.Serialization;

namespace CydeTec.ConnectorsFramework
{
    [Serializable]
    public class ConnectorLicenseException : ConnectorException
    {

        public ConnectorLicenseException() { }

        public ConnectorLicenseException(string message) : base(message) { }

        public ConnectorLicenseException(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// Serialization constructor, needed so the [Serializable] type can be rebuilt; it restores
        /// only base state.
        /// </summary>
        public ConnectorLicenseException(SerializationInfo info, StreamingContext context) : base(info, context) { }

    }
}
