using System.Security;

namespace CydeTec.Core.Encryption
{
    public static class SecureStringExtensions
    {
        /// <summary>
        /// Copies the characters into a new read-only SecureString.
        /// </summary>
        public static SecureString ToSecureString(this char[] chars)
        {
            var secure = new SecureString();
            foreach (var c in chars)
                secure.AppendChar(c);
            secure.MakeReadOnly();
            return secure;
        }
    }
}
