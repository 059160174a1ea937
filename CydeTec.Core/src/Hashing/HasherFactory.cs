/*
 * Maps a HashAlgorithms value to a freshly constructed hasher for MD5, SHA256 or CRC32, so callers
 * depend only on IHasher.
 */
using System;

namespace CydeTec.Core.Hashing
{
    public static class HasherFactory
    {
        /// <summary>
        /// Each call returns a new hasher; unsupported values throw ArgumentException.
        /// </summary>
        public static IHasher Create(HashAlgorithms algorithm)
        {
            switch (algorithm)
            {
                case HashAlgorithms.MD5:
                    return new Md5Hasher();
                case HashAlgorithms.SHA256:
                    return new Sha256Hasher();
                case HashAlgorithms.CRC32:
                    return new Crc32Hasher();
                // Integers cast to HashAlgorithms that match no named case also land here.
                default:
                    throw new ArgumentException("Unsupported hasher type supplied.", "algorithm");
            }
        }
    }
}
