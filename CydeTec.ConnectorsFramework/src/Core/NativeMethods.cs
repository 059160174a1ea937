/*
 * Wraps the kernel32 LocalFree call behind a helper that ignores null handles, used to release
 * native memory held by DirectorySecurity.
 */
using System;
using System.Runtime.InteropServices;

namespace CydeTec.ConnectorsFramework.Core
{
        public class NativeMethods
        {
            const string Kernel32Dll = "kernel32.dll";

            [DllImport(Kernel32Dll, EntryPoint = "LocalFree", SetLastError = true)]
            private static extern IntPtr LocalFreeMemory(IntPtr hMem);

            /// <summary>
            /// A zero pointer is skipped, so repeated releases of an already-cleared pointer do
            /// nothing. The native call's result is not checked.
            /// </summary>
            public static void LocalFree(IntPtr memPtr)
            {
                if (memPtr != IntPtr.Zero)
                    LocalFreeMemory(memPtr);
            }
        }
}
