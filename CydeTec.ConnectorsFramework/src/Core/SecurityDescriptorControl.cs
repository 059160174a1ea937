/*
 * Declares the bits of a security descriptor's control word as a 16-bit flags enum, so values can
 * be combined with | and tested with a mask; each member is one bit, and 0x0040 and 0x0080 have no
 * member.
 */
using System;

namespace CydeTec.ConnectorsFramework.Core
{
        /// <summary>
        /// Win32 SECURITY_DESCRIPTOR_CONTROL flags.
        /// </summary>
        [Flags]
        public enum SecurityDescriptorControl : ushort
        {
            OwnerDefaulted = 0x0001,
            GroupDefaulted = 0x0002,
            DaclPresent = 0x0004,
            DaclDefaulted = 0x0008,
            SaclPresent = 0x0010,
            SaclDefaulted = 0x0020,
            DaclAutoInheritRequired = 0x0100,
            SaclAutoInheritRequired = 0x0200,
            DaclAutoInherited = 0x0400,
            SaclAutoInherited = 0x0800,
            DaclProtected = 0x1000,
            SaclProtected = 0x2000,
            RmControlValid = 0x4000,
            SelfRelative = 0x8000
        }
}
