/*
 * Small string helpers for composite formatting, parsing into an enum type and hashing.
 */
using System;
using System.IO;
using System.Text;
using CydeTec.Core.Hashing;

namespace CydeTec.Core.StringUtils
{
    public static class StringExtensions
    {
        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        public static T Parse<T>(this string valueToParse)
        {
            // Enum.Parse is case-sensitive here and throws ArgumentException for an unknown name.
            return (T)Enum.Parse(typeof (T), valueToParse);
        }

        public static byte[] ComputeHash(this string valueToHash)
        {
            IHasher hasher = HasherFactory.Create(HashAlgorithms.Md5);
            // The Md5 hasher reads the bytes produced by Encoding.Default, so the same text can
            // hash differently wherever the default encoding differs.
            using (var memoryStream = new MemoryStream(Encoding.Default.GetBytes(valueToHash)))
            {
                return hasher.ComputeHash(memoryStream);
            }
        }
    }
}
