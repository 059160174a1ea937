/*
 * Request and response shapes for fetching a stored secret. The request names a safe, a folder and
 * an object; the response returns a username and the secret as a SecureString.
 */
using System.Security;

namespace CydeTec.Model.CredentialManagement
{
    public interface ICyberArkRequestProxy
    {
        string Safe { get; set; }
        string Folder { get; set; }
        string Object { get; set; }
    }

    public interface ICyberArkResponseProxy
    {
        string UserName { get; }
        SecureString SecureContent { get; }
    }
}
