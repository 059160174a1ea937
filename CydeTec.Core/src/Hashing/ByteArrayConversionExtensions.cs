/*
 * Converts byte arrays to hexadecimal text in full, truncated or 0x-prefixed form, and parses hex
 * text back into bytes.
 */
using System.IO;
using System.Text;

namespace CydeTec.Core.Hashing
{
	public static class ByteArrayConversionExtensions
	{
		public static string ToHexString(this byte[] bytes)
		{
			// https://stackoverflow.com/questions/311165/how-do-you-convert-a-byte-array-to-a-hexadecimal-string-and-vice-versa

			var c = new char[bytes.Length * 2];

			for (int i = 0; i < bytes.Length; i++)
			{
				int b = bytes[i] >> 4;
				// This turns a nibble into a digit without branching: 55 + b gives 'A' to 'F' for
				// 10 to 15. Below 10, (b - 10) >> 31 is -1, so & -7 subtracts 7; for example, b =
				// 3 gives 51, which is '3'.
				c[i * 2] = (char)(55 + b + (((b - 10) >> 31) & -7));
				b = bytes[i] & 0xF;
				c[i * 2 + 1] = (char)(55 + b + (((b - 10) >> 31) & -7));
			}

			return new string(c);
		}

		public static string ToShortHexString(this byte[] bytes, int byteLimit)
		{
			var sb = new StringBuilder(bytes.Length*2);

			// byteLimit must not exceed bytes.Length, or the indexing throws.
			for (var i = 0; i < byteLimit; i++)
			{
				sb.AppendFormat("{0:x2}", bytes[i]);
			}

			return sb.ToString();
		}

		public static string ToDbHexString(this byte[] bytes)
		{
			return $"0x{ToHexString(bytes)}";
		}

		public static byte[] ToByteArray(this string hex)
		{
			// Each byte takes two hex characters, so an odd final character is ignored.
			var hexLength = hex.Length/2;
			var bytes = new byte[hexLength];

			using (var sr = new StringReader(hex))
			{
				for (var i = 0; i < hexLength; i++)
				{
					bytes[i] =
						System.Convert.ToByte(new string(new[] { (char)sr.Read(), (char)sr.Read() }), 16);
				}
			}

			return bytes;
		}
	}
}
