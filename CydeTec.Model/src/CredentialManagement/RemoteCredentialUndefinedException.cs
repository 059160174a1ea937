/*
 * Defines a separate exception type, named for an undefined remote credential, so callers can
 * catch it apart from other errors. The last constructor rebuilds it during deserialization, as
 * [Serializable] requires.
 */
using System;
using System.Runtime.Serialization;

namespace CydeTec.Model.CredentialManagement
{
    [Serializable]
    public class RemoteCredentialUndefinedException : Exception
    {
        public RemoteCredentialUndefinedException() { }
        public RemoteCredentialUndefinedException(string message) : base(message) { }
        public RemoteCredentialUndefinedException(string message, Exception inner) : base(message, inner) { }
        public RemoteCredentialUndefinedException(
            SerializationInfo info,
            StreamingContext context) : base(info, context) { }
    }
}
