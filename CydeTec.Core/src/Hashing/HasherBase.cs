/*
 * Base for the hashers: subclasses supply stream and byte-array hashing, and the base builds
 * file-path and UTF-8 string hashing on top of them.
 */
using System;
using System.IO;
using System.Text;

namespace CydeTec.Core.Hashing
{
	public abstract class HasherBase : IHasher
	{
		public abstract byte[] ComputeHash(Stream input);

		public abstract byte[] ComputeHash(byte[] input);

		/// <summary>
		/// Treats input as a file path, not as text; the file is hashed through the stream overload
		/// and closed afterwards.
		/// </summary>
		public byte[] ComputeHash(string input)
		{
			byte[] hash = null;

			using (Stream stream = new FileStream(input, FileMode.Open, FileAccess.Read))
			{
				hash = ComputeHash(stream);
			}

			return hash;
		}

		public byte[] ComputeHashFromString(string input)
		{
			#region Guards

			Guard.NotNullOrEmpty(() => input, input);

			#endregion

			var bytes = Encoding.UTF8.GetBytes(input);

			return ComputeHash(bytes);
		}

		public bool VerifyHash(Stream input, string hash)
		{
			throw new NotImplementedException();
		}

		public bool VerifyHash(string input, string hash)
		{
			throw new NotImplementedException();
		}
	}
}
