using System;

namespace CydeTec.Core.Hashing
{
    public static class HostNameHasher
    {
        private const string LocalHostHash = "49960DE5";
        private const int HexStringLimit = 4;
        private static volatile bool _hashComputed;
        private static string _hash;

        public static string LocalHash => LocalHostHash;

		/// <summary>
		/// The hash is computed on first use and cached; a race between threads can compute it
		/// twice but always yields the same value.
		/// </summary>
		public static string Hash
        {
            get
            {
                if (!_hashComputed)
                {
                    _hash = GetHash();
                    _hashComputed = true;
                }
                return _hash;
            }
        }

        private static string GetHash()
        {
            var hasher = HasherFactory.Create(HashAlgorithms.SHA256);

            // Lowercasing makes the hash independent of how the machine name is capitalised.
            var lwrMachineName = Environment.MachineName.ToLower();

            var md5 = hasher.ComputeHashFromString(lwrMachineName);

            // "Why the hell are you truncating the hash???", you say, are you bonkers.
            // We have to use this hash in a PK and POSTGRES only supports a limited set of data types and string
            // is very inefficient with respect to reading and writing portions of it. An number is easier and 
            // we can easily find a 32 bit number that is unique and likely to be correct within a couple of steps. The first
            // four bytes of the hash will be enough.

            return md5.ToShortHexString(HexStringLimit).ToUpper();
        }
    }
}
