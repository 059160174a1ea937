/*
 * Defines a separate exception type, named for an unknown remote credential, so callers can catch
 * it apart from other errors. The last constructor rebuilds it during deserialization, as
 * [Serializable] requires.
 */
using System;
using System.Runtime.Serialization;

namespace CydeTec.Model.CredentialManagement
{
    [Serializable]
    public class RemoteCredentialUnknownException : Exception
    {
        public RemoteCredentialUnknownException() { }
        public RemoteCredentialUnknownException(string message) : base(message) { }
        public RemoteCredentialUnknownException(string message, Exception inner) : base(message, inner) { }
        public RemoteCredentialUnknownException(
            SerializationInfo info,
            StreamingContext context) : base(info, context) { }
    }
}
