/*
 * Classifies shares by kind, with Special on the top bit so it can combine with a kind.
 */
namespace CydeTec.NetworkDiscovery.Smb.Model
{
    using System;

    [Flags]
    public enum ShareType
    {
        Disk = 0,
        Printer = 1,
        Device = 2,
        IPC = 3,
        Special = unchecked((int)0x80000000)
    }
}
