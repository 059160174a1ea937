namespace CydeTec.ConnectorsFramework.Core
{
        /// <summary>
        /// Win32 ACCESS_MODE: what an access control entry does.
        /// </summary>
        public enum AceMode
        {
            NotUsed = 0,
            Grant,
            Set,
            Deny,
            Revoke,
            SetAuditSuccess,
            SetAuditFailure
        }
}
