/*
 * Declares hashing of streams, bytes and strings, and checking an input against a hash string.
 */
using System.IO;

namespace CydeTec.Core.Hashing
{
	public interface IHasher
	{
		byte[] ComputeHash(Stream input);

		byte[] ComputeHash(byte[] input);

		byte[] ComputeHash(string input);

		byte[] ComputeHashFromString(string input);

		bool VerifyHash(Stream input, string hash);

		bool VerifyHash(string input, string hash);
	}
}
