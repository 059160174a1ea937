/*
 * Base exception for connector failures, with the standard constructors including the
 * serialization one, so handlers can catch every connector error through one type.
 */
using System;
using System.Runtime.Serialization;
using CydeTec.Core.StringUtils;

namespace CydeTec.ConnectorsFramework
{
    [Serializable]
    public class ConnectorException : Exception
    {

        public ConnectorException() { }

        public ConnectorException(string message) : base(message) { }

        public ConnectorException(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// Rebuilds a serialized instance; only base Exception state is restored because the class
        /// adds no fields.
        /// </summary>
        public ConnectorException(SerializationInfo info, StreamingContext context) : base(info, context) { }

    }
}
