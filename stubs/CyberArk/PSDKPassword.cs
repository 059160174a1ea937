// Stand-in for CyberArk.AIM.NetPasswordSDK.PSDKPassword of the CyberArk AIM .NET Password SDK
// (not served by any registry). Only the members CydeTec.Model reads: the account's user name and
// its secret.
namespace CyberArk.AIM.NetPasswordSDK
{
    /// <summary>
    /// A password retrieved from the vault: the account's user name and the secret text.
    /// </summary>
    public class PSDKPassword
    {
        public PSDKPassword(string userName, string content)
        {
            UserName = userName;
            Content = content;
        }

        public string UserName { get; private set; }

        public string Content { get; private set; }
    }
}
