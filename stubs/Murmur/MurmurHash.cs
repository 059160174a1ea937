// Stand-in for the Murmur hashing library's MurmurHash.Create32(): a HashAlgorithm whose hash is
// MurmurHash3 x86 32-bit (seed 0) as computed by HashDepot, given as 4 little-endian bytes.
using System;
using System.IO;
using System.Security.Cryptography;

namespace Murmur
{
    public static class MurmurHash
    {
        /// <summary>
        /// A 32-bit MurmurHash3 algorithm with seed 0.
        /// </summary>
        public static HashAlgorithm Create32()
        {
            return new Murmur32();
        }

        private sealed class Murmur32 : HashAlgorithm
        {
            private readonly MemoryStream _buffer = new MemoryStream();

            public Murmur32()
            {
                HashSizeValue = 32;
            }

            public override void Initialize()
            {
                _buffer.SetLength(0);
            }

            protected override void HashCore(byte[] array, int ibStart, int cbSize)
            {
                _buffer.Write(array, ibStart, cbSize);
            }

            protected override byte[] HashFinal()
            {
                var hash = HashDepot.MurmurHash3.Hash32(_buffer.ToArray(), 0);
                _buffer.SetLength(0);
                return BitConverter.GetBytes(hash);
            }
        }
    }
}
