/*
 * Defines a separate exception type, named for an inaccessible remote credential, so callers can
 * catch it apart from other errors. The last constructor rebuilds it during deserialization, as
 * [Serializable] requires.
 */
using System;
using System.Runtime.Serialization;

namespace CydeTec.Model.CredentialManagement
{
    [Serializable]
    public class RemoteCredentialInaccessibleException : Exception
    {
        public RemoteCredentialInaccessibleException() { }
        public RemoteCredentialInaccessibleException(string message) : base(message) { }
        public RemoteCredentialInaccessibleException(string message, Exception inner) : base(message, inner) { }
        public RemoteCredentialInaccessibleException(
            SerializationInfo info,
            StreamingContext context) : base(info, context) { }
    }
}
