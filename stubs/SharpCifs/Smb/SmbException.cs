// Stand-in for SharpCifs.Smb.SmbException and SmbAuthException (SharpCifs is not served): an SMB
// request that failed, and one the server refused for these credentials.
namespace SharpCifs.Smb
{
    using System;

    public class SmbException : Exception
    {
        public SmbException(string message)
            : base(message)
        {
        }
    }

    public class SmbAuthException : SmbException
    {
        public SmbAuthException(string message)
            : base(message)
        {
        }
    }
}
