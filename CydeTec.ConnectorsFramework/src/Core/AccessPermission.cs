using System;

namespace CydeTec.ConnectorsFramework.Core
{
        /// <summary>
        /// Win32 access mask of a file system access control entry (the combined file rights).
        /// </summary>
        [Flags]
        public enum AccessPermission : uint
        {
            None = 0,
            Read = 0x120089,
            Write = 0x100116,
            ReadAndExecute = 0x1200A9,
            Modify = 0x1301BF,
            FullControl = 0x1F01FF,
            GenericAll = 0x10000000,
            GenericExecute = 0x20000000,
            GenericWrite = 0x40000000,
            GenericRead = 0x80000000
        }
}
