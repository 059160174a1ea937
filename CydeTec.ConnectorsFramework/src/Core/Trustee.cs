using System;
using System.Runtime.InteropServices;

namespace CydeTec.ConnectorsFramework.Core
{
        /// <summary>
        /// Win32 TRUSTEE: the account or group an access control entry applies to.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct Trustee
        {
            public IntPtr MultipleTrustee;
            public int MultipleTrusteeOperation;
            public int TrusteeForm;
            public int TrusteeType;
            public IntPtr Name;
        }
}
