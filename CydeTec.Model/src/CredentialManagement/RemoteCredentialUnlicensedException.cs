/*
 * Defines a separate exception type, named for an unlicensed remote credential, so callers can
 * catch it apart from other errors. The last constructor rebuilds it during deserialization, as
 * [Serializable] requires.
 */
using System;
using System.Runtime.Serialization;

namespace CydeTec.Model.CredentialManagement
{
    [Serializable]
    public class RemoteCredentialUnlicensedException : Exception
    {
        public RemoteCredentialUnlicensedException() { }
        public RemoteCredentialUnlicensedException(string message) : base(message) { }
        public RemoteCredentialUnlicensedException(string message, Exception inner) : base(message, inner) { }
        public RemoteCredentialUnlicensedException(
            SerializationInfo info,
            StreamingContext context) : base(info, context) { }
    }
}
