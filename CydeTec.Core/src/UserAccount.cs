using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security.Principal;
using System.Text;

namespace CydeTec.Core
{
    /// <summary>
    /// Impersonates a Windows account between Impersonate and UndoImpersonate. Validate checks
    /// credentials without impersonating.
    /// </summary>
    public class UserAccount : IDisposable
    {
        #region Constants as defined in WinBase.h
        private const int LOGON32_PROVIDER_DEFAULT = 0;
        private const int LOGON32_PROVIDER_WINNT50 = 3;

        private const int LOGON32_LOGON_INTERACTIVE = 2;
        private const int LOGON32_LOGON_NETWORK = 3;
        private const int LOGON32_LOGON_SERVICE = 5;
        private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        #endregion
        #region API's Declarations
        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool LogonUser(String lpszUsername, String lpszDomain,
                                             String lpszPassword, int dwLogonType,
                                             int dwLogonProvider, ref IntPtr phToken);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool DuplicateToken(IntPtr existingTokenHandle,
                               int SECURITY_IMPERSONATION_LEVEL, ref IntPtr duplicateTokenHandle);

        [DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool CloseHandle(IntPtr handle);

        [DllImport("kernel32.dll")]
        private static extern int FormatMessage(int dwFlags, IntPtr lpSource,
                                                int dwMessageId, int dwLanguageId, ref String lpBuffer,
                                                int nSize, IntPtr arguments);

        #endregion

        /// <summary>
        /// Gets the username of the user.
        /// </summary>
        public static string UserName
        {
            get
            {
                var identity = WindowsIdentity.GetCurrent();
                if (identity == null)
                    return string.Empty;

                return identity.Name;
            }
        }

        // Declare your access token.
        private readonly IntPtr _impersonationHandle = IntPtr.Zero;
        private readonly string _userName = string.Empty;
        private readonly string _domain = string.Empty;
        private readonly string _password = string.Empty;

        // Keep track of the handles
        private IntPtr _tokenHandle = IntPtr.Zero;
        private IntPtr _dupeTokehHandle = IntPtr.Zero;

        private WindowsImpersonationContext _impersonatedUser;

        public UserAccount(string username, string password)
        {
            // A null or empty username leaves the instance in pass-through mode, where Impersonate
            // and UndoImpersonate do nothing.
            if (string.IsNullOrEmpty(username))
            {
                _userName = username;
                _password = password;
                return;
            }

            // domain will either be the specified domain, or empty (causing local machine logon)
            // if user passed incorrectly formatted username
            var split = username.Split('\\');

            // Only the first two parts are used: "a\b\c" gives domain a and user b.
            if (split.Length > 1)
            {
                _domain = split[0];
                _userName = split[1];
            }
            else
            {
                _userName = split[0];
            }
            _password = password;
        }

        /// <summary>
        /// Tries an interactive logon first. The NEW_CREDENTIALS fallback yields a token that keeps
        /// the caller's local identity and uses the given credentials only for outbound network
        /// access.
        /// </summary>
        public void Impersonate()
        {
            // if no username is specified, then use current logged on user
            if (string.IsNullOrEmpty(_userName))
                return;

            // Use the unmanaged LogonUser function to get the user token for
            // the specified user, domain, and password.
            //
            // Parameters:
            //    username: The name of the account to log on to.
            //    domain:   The name of the domain or server whose account
            //              database contains the account.
            //    password: The clear text password for the account.
            //    logonType: The type of logon operation to perform. Different
            //              operations require specific permissions. See
            //http://msdn.microsoft.com/library/en-us/secauthn/security/logonuser.asp
            //    logonProvider: Specifies the logon provider.

            // attempt interactive would be our first option
            if (!LogonUser(_userName, _domain, _password,
                LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT,
                ref _tokenHandle))
            {
                // if interactive fails for too many logons, attempt a new network credentials
                // (logonNewCredentials also requires LOGON32_PROVIDER_WINNT50)
                if (!LogonUser(_userName, _domain, _password,
                LOGON32_LOGON_NEW_CREDENTIALS, LOGON32_PROVIDER_WINNT50,
                ref _tokenHandle))
                {
                    // Read straight after the failing call; SetLastError = true on the import is
                    // what makes this value available.
                    int ret = Marshal.GetLastWin32Error();
                    throw new ImpersonationException(ret, GetErrorMessage(ret), _userName, _domain);
                }
            }

            // If we reach this point, the username/domain/password was valid, and we
            // now have a token for impersonation

            const int securityImpersonation = 2; // From Enum _SECURITY_IMPERSONATION_LEVEL

            // Create a duplicate token that can be used to create a Windows identity
            if (DuplicateToken(_tokenHandle, securityImpersonation, ref _dupeTokehHandle) == false)
            {
                // The error code is captured before the cleanup call.
                int ret = Marshal.GetLastWin32Error();
                // Close the Token that was previously opened.
                CloseHandle(_tokenHandle); // Close the token that was previously opened in logonUser
                _tokenHandle = IntPtr.Zero;

                throw new ImpersonationException(ret, @"Unable to duplicate token!", _userName, _domain);
            }

            // Create and impersonate new a Windows account.
            var id = new WindowsIdentity(_dupeTokehHandle);
            // The thread runs as this account until UndoImpersonate calls Undo on this context.
            _impersonatedUser = id.Impersonate();
        }

        /// <summary>
        /// Undo runs before the tokens are closed, so the thread reverts before the handles behind
        /// its identity are released.
        /// </summary>
        public void UndoImpersonate()
        {
            if (String.IsNullOrEmpty(_userName))
                return;

            if (_impersonatedUser != null)
            {
                _impersonatedUser.Undo();
                _impersonatedUser = null;
            }

            if (_tokenHandle != IntPtr.Zero)
            {
                CloseHandle(_tokenHandle);
                _tokenHandle = IntPtr.Zero;
            }
            if (_dupeTokehHandle != IntPtr.Zero)
            {
                CloseHandle(_dupeTokehHandle);
                _dupeTokehHandle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Every caller on the stack must have full trust.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public static bool Validate(string username, string domain, string password, bool mustHaveLogonAsServiceRight, out string userMessage)
        {
            // Does the username have a domain name built in?
            if (username.Contains(@"\"))
            {
                string[] parts = username.Split('\\');
                domain = parts[0];
                username = parts[1];
            }

            var sb = new StringBuilder();
            IntPtr handle = IntPtr.Zero;
            bool result;

            try
            {
                // Code reference: https://support.microsoft.com/en-gb/kb/319128 which advises that the 
                // default for LogonUser has changed from LOGON32_LOGON_SERVICE to LOGON32_LOGON_NETWORK
                // on Win2K+, but that this API is inferior to using the newer API which backs LogonUser.
                // To keep the main user symmetrical with ApplicationPoolIdentity,
                // which in most cases is set to "Apply Service Account" then LOGON32_LOGON_SERVICE should
                // be used. However, if this fails because username/pass does not have sufficient permissions
                // then it should try the the secondary attempt type.
                result = LogonUser(username, domain, password, LOGON32_LOGON_SERVICE, LOGON32_PROVIDER_DEFAULT, ref handle);
                // The interactive attempt runs only when the service logon failed and the service
                // right is optional. With mustHaveLogonAsServiceRight, the service logon result is
                // final.
                if (!result && !mustHaveLogonAsServiceRight )
                {
                    if (handle != IntPtr.Zero)
                    {
                        CloseHandle(handle);
                        handle = IntPtr.Zero;
                    }

                    // any errors, try older logon type.
                    result = LogonUser(username, domain, password, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, ref handle);
                }

                if (result)
                {
                    sb.Append(@"User and password are valid.");
                }
                else
                {
                    // Reflects the last LogonUser attempt, so after the fallback it is the
                    // interactive logon's error.
                    int errCode = Marshal.GetLastWin32Error();
                    sb.AppendFormat(@"Validation failed for {0}\{1}. [0x{2:X4}] {3}", domain, username, errCode, GetErrorMessage(errCode).Trim());

                    if (mustHaveLogonAsServiceRight)
                        sb.AppendFormat(
                            @"{0}{0}The password must be correct, and user {1}\{2} must be given 'Logon as a service' rights using the Local Policy Manager application.",
                            Environment.NewLine, domain, username);
                }

                userMessage = sb.ToString();
            }
            finally
            {
                // The token only proves the logon, so it is closed on every path, including when
                // an exception is thrown.
                if (handle != IntPtr.Zero)
                {
                    CloseHandle(handle);
                    handle = IntPtr.Zero;
                }
            }

            return result;

        }

        /// <summary>
        /// Returns the system text for a Win32 code. When none is found, returns the code in hex,
        /// e.g. 5 gives "Windows error code 0x0005. ...".
        /// </summary>
        private static string GetErrorMessage(int errorCode)
        {
            const int FORMAT_MESSAGE_ALLOCATE_BUFFER = 0x00000100;
            const int FORMAT_MESSAGE_IGNORE_INSERTS = 0x00000200;
            const int FORMAT_MESSAGE_FROM_SYSTEM = 0x00001000;

            const int messageSize = 255;

            var buffer = String.Empty;
            var lpMsgBuf = IntPtr.Zero;
            var args = IntPtr.Zero;

            var dwFlags = FORMAT_MESSAGE_ALLOCATE_BUFFER | FORMAT_MESSAGE_FROM_SYSTEM | FORMAT_MESSAGE_IGNORE_INSERTS;

            if (FormatMessage(dwFlags, lpMsgBuf, errorCode, 0, ref buffer, messageSize, args) == 0)
                buffer = String.Format(@"Windows error code 0x{0:X4}. (No description text is available.)", errorCode);

            return buffer;
        }

        #region Dispose pattern
        /// <summary>
        /// Dispose handles which were opened
        /// </summary>
        void IDisposable.Dispose()
        {
            // UndoImpersonate reverts the thread and closes the logon tokens.
            UndoImpersonate();
            if (IntPtr.Zero != _impersonationHandle)
            {
                CloseHandle(_impersonationHandle);
            }
        }
        #endregion
    }

    public class ImpersonationException
        : Exception
    {
        public ImpersonationException(int win32ErrorNumber, string message, string username, string domain)
            : base(String.Format(@"Impersonation of {0}\{1} failed. [{2}] {3}", domain, username, win32ErrorNumber, message))
        {
        }
    }
}
