namespace CydeTec.Core.Hashing
{
	/// <summary>
	/// The hash algorithms <see cref="HasherFactory"/> can create. <c>Md5</c> and <c>Sha256</c> are
	/// other spellings of the same values.
	/// </summary>
	public enum HashAlgorithms
	{
		MD5 = 1,
		SHA256 = 2,
		CRC32 = 3,
		Md5 = MD5,
		Sha256 = SHA256
	}
}
