/*
 * Computes MD5 hashes of streams and byte arrays, creating and disposing a new algorithm instance
 * on each call; only this assembly can construct it.
 */
using System.Security.Cryptography;

namespace CydeTec.Core.Hashing
{
	public class Md5Hasher : HasherBase
	{
		internal Md5Hasher()
		{ }

		public override byte[] ComputeHash(System.IO.Stream input)
		{
			using (var hasher = HashAlgorithm.Create(HashAlgorithms.MD5.ToString()))
			{
				return hasher.ComputeHash(input);
			}
		}

		public override byte[] ComputeHash(byte[] input)
		{
			using (var hasher = HashAlgorithm.Create(HashAlgorithms.MD5.ToString()))
			{
				return hasher.ComputeHash(input);
			}
		}
	}
}
