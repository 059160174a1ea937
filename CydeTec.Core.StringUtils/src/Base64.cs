using System;
using System.Text;

namespace CydeTec.Core.StringUtils
{
    /// <summary>
    /// Utility class fo encode/decode from byte[] to base64 encoded string
    /// </summary>
    public static class Base64
    {
        /// <summary>
        /// Encode a string to base64
        /// </summary>
        /// <param name="data">The string to encode</param>
        /// <returns>a base64 encoded string</returns>
        public static string Encode(string data)
        {
            // Empty and null both give null rather than an empty string. Callers must handle null
            // on the way back too.
            return string.IsNullOrEmpty(data) ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(data));
        }

        /// <summary>
        /// Decode a string that has been encodec to base64
        /// </summary>
        /// <param name="encodedData">The string to decode</param>
        /// <returns>a decoded string</returns>
        public static string Decode(string encodedData)
        {
            // Matches Encode: empty or null input decodes to null. Invalid base64 throws
            // FormatException from Convert.
            if (string.IsNullOrEmpty(encodedData))
                return null;

            // A fresh decoder per call, so no partial-character state carries over between calls.
            Decoder utf8Decoder = new UTF8Encoding().GetDecoder();
            var encodedDataAsBytes = Convert.FromBase64String(encodedData);

            int charCount = utf8Decoder.GetCharCount(encodedDataAsBytes, 0, encodedDataAsBytes.Length);
            var decodedChar = new char[charCount];
            utf8Decoder
                .GetChars(encodedDataAsBytes, 0, encodedDataAsBytes.Length, decodedChar, 0);

            return new string(decodedChar);
        }

    }
}
