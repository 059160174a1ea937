/*
 * Holds the access entries read for a directory, paired with identifier strings, together with
 * native pointers to the security data. DirectoryAccess values are compared in three ways: fully,
 * by permission and mode only, or by the low four inheritance bits. DirectorySecurity owns the
 * native block in Pointer and releases it once through NativeMethods.LocalFree, either when
 * Dispose is called or from the finalizer. Callers add entries with Add and read them back through
 * DirectoryAccesses in insertion order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CydeTec.ConnectorsFramework.Core
{
        /// <summary>
        /// Sequential layout keeps the fields in declared order when the struct is marshaled, so
        /// the field order must not change.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct DirectoryAccess
        {
            public AccessPermission AccessPermission;
            public AceMode AccessMode;
            public uint Inheritance;
            public Trustee Trustee;

            /// <summary>
            /// Full equality: permission, mode, the whole Inheritance value and the Trustee must
            /// all match.
            /// </summary>
            public bool Equals(DirectoryAccess other)
            {
                return AccessPermission == other.AccessPermission && AccessMode == other.AccessMode && Inheritance == other.Inheritance && Trustee.Equals(other.Trustee);
            }

            /// <summary>
            /// Looser match that ignores inheritance and trustee, for example when the same grant
            /// is applied to different trustees.
            /// </summary>
            public bool AccessModeMatches(DirectoryAccess other)
            {
                return AccessPermission == other.AccessPermission && AccessMode == other.AccessMode;
            }

            /// <summary>
            /// Only the low four bits of Inheritance are compared, so 0x13 and 0x03 count as
            /// equivalent while 0x01 and 0x02 do not.
            /// </summary>
            public bool InheritanceEquivalent(DirectoryAccess other)
            {
                return (Inheritance & 0xF) == (other.Inheritance & 0xF);
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj)) return false;
                // Boxed comparison that defers to the typed Equals, so both paths give the same
                // answer.
                return obj is DirectoryAccess && Equals((DirectoryAccess) obj);
            }
        }

        public class DirectorySecurity : IDisposable
        {
            private readonly List<KeyValuePair<string, DirectoryAccess>> _list;
            private bool disposed;
            
            public DirectorySecurity()
            {
                _list = new List<KeyValuePair<string, DirectoryAccess>>();
            }

            /// <summary>
            /// Destructor. This will be called even if Dispose() is not called explicitely!
            /// </summary>
            ~DirectorySecurity()
            {
                // Explicitly call Dispose(false) 
                Dispose(false);
            }

            // IDisposable memeber (called implicitly or clients can call explicitely)
            public void Dispose()
            {
                // Stop further external finalization of the object
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Runs from either Dispose or the finalizer. The native block is freed in both cases
            /// because it is the only resource this class holds. The disposed flag ensures that a
            /// second call does not free the same block again.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (disposed)
                    return;

                // Never managed to call any managed object be called within a destructor, therefore,
                // we only free up unmanaged resources
                NativeMethods.LocalFree(Pointer);
                
                // Zeroing the pointer prevents it from being read after release.
                // NativeMethods.LocalFree skips zero, so a later free does nothing.
                Pointer = IntPtr.Zero;

                disposed = true;
            }

            public void Add(string id, DirectoryAccess access)
            {
                _list.Add(new KeyValuePair<string, DirectoryAccess>(id, access));
            }

            /// <summary>
            /// Returns the live list rather than a copy, so callers can change the entries this
            /// object holds.
            /// </summary>
            public IList<KeyValuePair<string, DirectoryAccess>> DirectoryAccesses
            {
                get { return _list; }
            }

            public int Count
            {
                get { return _list.Count; }
            }

            public SecurityDescriptorControl SecurityControl { get; set; }
            /// <summary>
            /// The block at this address is released on Dispose, so whoever sets it hands ownership
            /// of that block to this object.
            /// </summary>
            public IntPtr Pointer { get; set; }
            public IntPtr Dacl { get; set; }
        }
}
