// Stand-in for SharpCifs.Smb.NtlmPasswordAuthentication (SharpCifs is not served): the domain,
// user and password an SmbFile logs in with, handed to SMBLibrary's NTLM login.
namespace SharpCifs.Smb
{
    public class NtlmPasswordAuthentication
    {
        public NtlmPasswordAuthentication(string domain, string username, string password)
        {
            Domain = domain ?? string.Empty;
            Username = username ?? string.Empty;
            Password = password ?? string.Empty;
        }

        public string Domain { get; }

        public string Username { get; }

        public string Password { get; }
    }
}
