/*
 * Describes a share as a sequential record read from native memory, with each string marshaled as
 * a pointer to UTF-16 text.
 */
namespace CydeTec.NetworkDiscovery.Smb.Model
{
    using System;

    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Field order and sizes must match the native layout exactly, because reordering or resizing
    /// one field shifts every later offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct ShareInfo2
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string NetName;
        public ShareType ShareType;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Remark;
        public Int32 Permissions;
        public Int32 MaxUsers;
        public Int32 CurrentUsers;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Path;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Password;
    }
}
