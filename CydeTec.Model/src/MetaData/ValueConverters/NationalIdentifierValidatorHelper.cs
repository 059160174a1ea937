/*
 * Finds national identifier validator plugins. It scans a configured folder for DLLs and loads
 * only those whose signing certificate hash equals the hash of the certificate that signed the
 * executing assembly. Each file is checked twice: first on disk through WinVerifyTrust and the
 * embedded certificate, then after loading through its first module's signer. The assembly list is
 * built on the first read of NationalIdentifierAssemblies and cached in a static field, and the
 * executing assembly's hash is cached the same way.
 */
using System;
using CydeTec.Core;
using NLog;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace CydeTec.Model.MetaData.ValueConverters
{
    /// <summary>
    /// Helper class for retrieval and management of all National Identifier value converters.
    /// </summary>
    public static class NationalIdentifierValidatorHelper
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Null until NationalIdentifierAssemblies is first read; after that it holds a list,
        /// possibly empty, that is never rebuilt.
        /// </summary>
        private static IEnumerable<Assembly> _nationalIdentifierAssemblies;

        public static IEnumerable<Assembly> NationalIdentifierAssemblies
        {
            get
            {
                if (_nationalIdentifierAssemblies == null)
                {
                    GetNationalIdentiferValidatorAssembles();
                }
                return _nationalIdentifierAssemblies;
            }
        }

        /// <summary>
        /// Reads the backing field directly, so NationalIdentifierAssemblies must be read first to
        /// load the assemblies. The query is deferred: each enumeration calls GetTypes again and
        /// creates new instances, which needs a public parameterless constructor on each matching
        /// type.
        /// </summary>
        public static IEnumerable<INationalIdentifierValidator> GetAllValidatorsFromAssemblies()
        {
            return _nationalIdentifierAssemblies
                .SelectMany(nationalIdentifierAssembly => nationalIdentifierAssembly.GetTypes(), (nationalIdentifierAssembly, type) => new { nationalIdentifierAssembly, type })
                .Where(a => a.type.GetInterfaces().Contains(typeof(INationalIdentifierValidator)))
                .Select(a => Activator.CreateInstance(a.type) as INationalIdentifierValidator);
        }

        /// <summary>
        /// Examine all plugins, verify they are signed with our certificate
        /// </summary>
        private static void GetNationalIdentiferValidatorAssembles()
        {
            // The folder comes from the NationalIdentifierValidatorAssembliesLocation app setting.
            // Only its top level is searched, and combining the folder with each file name gives
            // the file's full path.
            var sharedAssemblyFolder = new DirectoryInfo(ConfigurationManager.AppSettings["NationalIdentifierValidatorAssembliesLocation"]);
            _nationalIdentifierAssemblies = VerifyAndLoadAssemblies(
                sharedAssemblyFolder.GetFiles("*.dll").Select(assemblyToLoad => Path.Combine(sharedAssemblyFolder.FullName, assemblyToLoad.Name)).ToList());
        }

        /// <summary>
        /// Load plugins
        /// </summary>
        private static IEnumerable<Assembly> VerifyAndLoadAssemblies(IEnumerable<string> localFiles)
        {
            var assemblies = new List<Assembly>();
            foreach (var extensionPath in localFiles)
            {
                // Security: Check the signer of the local file before loading it and ensure that it belongs to CydeTec 
                if (!HashMatchesCurrent(GetFileCertificateHash(extensionPath)))
                {
                    Log.Warn("National Identifer plugin '" + extensionPath + "' is invalid. Check the DLL has been correctly signed.");
                    continue;
                }

                // Loading happens only after the on-disk check, so a file whose certificate hash
                // doesn't match is never loaded.
                var assembly = Assembly.LoadFrom(extensionPath);
                // The loaded assembly's first module is checked against the same hash. A rejected
                // file is logged and skipped rather than causing an exception.
                if (!AssemblyIsValid(assembly))
                {
                    // Security: Skip the file if it is not an CydeTec extension
                    Log.Warn("National Identifer plugin '" + extensionPath + "' is invalid. Check the DLL has been correctly signed.");
                    continue;
                }

                assemblies.Add(assembly);   // Good to go
            }

            return assemblies;
        }

        private static bool AssemblyIsValid(Assembly asm)
        {
            if (!asm.Modules.Any())
                return false;        // Local CLR files may not be signed

            // A module with no signer certificate gives an empty hash, which HashMatchesCurrent
            // rejects.
            string signerHash = asm.Modules.First().GetSignerCertificate()?.GetCertHashString() ?? string.Empty;
            return HashMatchesCurrent(signerHash);
        }

        private static bool HashMatchesCurrent(string signerHash)
        {
            // The executing assembly's hash is looked up once and cached. If that assembly is
            // unsigned, the cache holds an empty string and no plugin can match.
            if (_currentHash == null)
                _currentHash = GetCurrentAssemblyCertificateHash() ?? string.Empty;

            if (string.IsNullOrEmpty(_currentHash) || string.IsNullOrEmpty(signerHash))
                return false;        // Unsigned files never match

            // An ordinal, case-sensitive comparison; both sides come from GetCertHashString, so
            // they share one hex format.
            return signerHash == _currentHash;
        }

        private static string GetFileCertificateHash(string path)
        {
            try
            {
                // An unsigned or unreadable file throws CryptographicException, which is turned
                // into an empty hash and so is rejected. A file whose signature does not verify
                // also yields an empty hash.
                if (!FileSignatureIsValid(path))
                    return string.Empty;
                // Reached only after WinVerifyTrust accepts the file; reads the certificate
                // embedded in its Authenticode signature.
                return X509Certificate.CreateFromSignedFile(path).GetCertHashString();
            }
            catch (CryptographicException)
            {
                return string.Empty;
            }
            catch (DllNotFoundException)
            {
                // Without wintrust.dll (outside Windows) no signature can be verified, so the
                // file is rejected.
                return string.Empty;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private sealed class WinTrustFileInfo
        {
            public uint cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo));
            public string pcwszFilePath;
            public IntPtr hFile = IntPtr.Zero;
            public IntPtr pgKnownSubject = IntPtr.Zero;
        }

        [StructLayout(LayoutKind.Sequential)]
        private sealed class WinTrustData
        {
            public uint cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustData));
            public IntPtr pPolicyCallbackData = IntPtr.Zero;
            public IntPtr pSIPClientData = IntPtr.Zero;
            public uint dwUIChoice = 2;             // WTD_UI_NONE
            public uint fdwRevocationChecks = 0;    // WTD_REVOKE_NONE
            public uint dwUnionChoice = 1;          // WTD_CHOICE_FILE
            /// <summary>
            /// Set to an unmanaged copy of WinTrustFileInfo, because dwUnionChoice selects the file
            /// member of the native union.
            /// </summary>
            public IntPtr pFile = IntPtr.Zero;
            public uint dwStateAction = 0;          // WTD_STATEACTION_IGNORE
            public IntPtr hWVTStateData = IntPtr.Zero;
            public IntPtr pwszURLReference = IntPtr.Zero;
            public uint dwProvFlags = 0;
            public uint dwUIContext = 0;
        }

        /// <summary>
        /// LPStruct passes the Guid by pointer, and the class-typed WinTrustData is passed as a
        /// pointer to its marshalled layout. A return value of zero means the signature verified.
        /// </summary>
        [DllImport("wintrust.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
        private static extern int WinVerifyTrust(IntPtr hwnd, [MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID, [In] WinTrustData pWVTData);

        private static bool FileSignatureIsValid(string path)
        {
            // WINTRUST_ACTION_GENERIC_VERIFY_V2
            var action = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");
            var filePtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustFileInfo)));
            try
            {
                Marshal.StructureToPtr(new WinTrustFileInfo { pcwszFilePath = path }, filePtr, false);
                var result = WinVerifyTrust(IntPtr.Zero, action, new WinTrustData { pFile = filePtr });
                // Frees the unmanaged copy of the path string made by StructureToPtr. FreeHGlobal
                // in the finally block then frees the block itself, even if the call throws.
                Marshal.DestroyStructure(filePtr, typeof(WinTrustFileInfo));
                return result == 0;
            }
            finally
            {
                Marshal.FreeHGlobal(filePtr);
            }
        }

        /// <summary>
        /// Null means the hash has not been looked up yet; an empty string means the executing
        /// assembly has no signer certificate.
        /// </summary>
        private static string _currentHash = null;

        private static string GetCurrentAssemblyCertificateHash()
        {
            // Uses the signer of the first module of the assembly containing this code, and
            // returns null when there is none.
            var certificate = Assembly.GetExecutingAssembly().GetModules().FirstOrDefault()?.GetSignerCertificate();
            return certificate?.GetCertHashString();
        }
    }
}
