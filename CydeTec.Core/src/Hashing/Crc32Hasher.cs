/*
 * Computes the CRC-32 of a stream or byte array through a 256-entry lookup table built once, on
 * first use of the class. Both overloads start the register at 0xFFFFFFFF, feed the bytes through
 * Update and invert the result; a stream is read in 4096-byte blocks until Read returns zero.
 */
using System.IO;

namespace CydeTec.Core.Hashing
{
	/// <summary>
	/// CRC-32 (IEEE 802.3, reflected polynomial 0xEDB88320); the hash is the 4-byte checksum,
	/// most significant byte first.
	/// </summary>
	public class Crc32Hasher : HasherBase
	{
		private const uint Polynomial = 0xEDB88320;
		private static readonly uint[] Table = CreateTable();

		internal Crc32Hasher()
		{ }

		public override byte[] ComputeHash(Stream input)
		{
			var crc = 0xFFFFFFFF;
			var buffer = new byte[4096];
			int read;

			while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
			{
				crc = Update(crc, buffer, read);
			}

			return ToBytes(~crc);
		}

		public override byte[] ComputeHash(byte[] input)
		{
			return ToBytes(~Update(0xFFFFFFFF, input, input.Length));
		}

		private static uint Update(uint crc, byte[] buffer, int count)
		{
			for (var i = 0; i < count; i++)
			{
				// The low byte of the register XOR the input byte selects a table entry, which
				// stands in for eight one-bit shift steps.
				crc = Table[(crc ^ buffer[i]) & 0xFF] ^ (crc >> 8);
			}

			return crc;
		}

		private static byte[] ToBytes(uint crc)
		{
			return new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc };
		}

		private static uint[] CreateTable()
		{
			var table = new uint[256];

			for (uint i = 0; i < table.Length; i++)
			{
				var entry = i;
				for (var bit = 0; bit < 8; bit++)
				{
					entry = (entry & 1) != 0 ? (entry >> 1) ^ Polynomial : entry >> 1;
				}
				table[i] = entry;
			}

			return table;
		}
	}
}
