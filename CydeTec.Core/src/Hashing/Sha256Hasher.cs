/*
 * Computes SHA-256 hashes of streams and byte arrays with a fresh provider on each call, so calls
 * share no hasher state.
 */
using System.IO;
using System.Security.Cryptography;

namespace CydeTec.Core.Hashing
{
	public class Sha256Hasher : HasherBase
	{
		internal Sha256Hasher()
		{ }

		public override byte[] ComputeHash(Stream input)
		{
			using (var hasher = new SHA256CryptoServiceProvider())
			{
				return hasher.ComputeHash(input);
			}
		}

		public override byte[] ComputeHash(byte[] input)
		{
			using (var hasher = new SHA256CryptoServiceProvider())
			{
				return hasher.ComputeHash(input);
			}
		}
	}
}
