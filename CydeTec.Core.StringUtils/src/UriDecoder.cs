using System;
using System.Text.RegularExpressions;
using System.Text;
using System.Collections.Generic;
using System.Globalization;

namespace CydeTec.Core.StringUtils
{
	/// <summary>
	/// Turns percent-escaped addresses into text, decoding each run of adjacent escapes as one byte
	/// sequence so multi-byte characters come out whole.
	/// </summary>
	public class UriDecoder
	{
		/// <summary>
		/// A property untuk melihat string berada pada awalan "file://"
		/// </summary>
		/// <param name="Uri">Untuk mengecek sebuah Uri</param>
		public static bool IsFile(string Uri)
		{
			return Uri.StartsWith(FILEPROTOCOL, System.StringComparison.CurrentCultureIgnoreCase);
		}

		public const string FILEPROTOCOL = "file://";
		public const string HTTPPROTOCOL = "http://";

		/// <summary>
		/// Matches a whole run of consecutive escapes, so group 2 holds one capture per byte in the
		/// run.
		/// </summary>
		private static readonly Regex rxEscapeSequence = new Regex(
			"(%([0-9A-Fa-f]{2}))+",RegexOptions.Compiled);

		private readonly Encoding _enc;
		private readonly MatchEvaluator _replacerDelegate;

		public UriDecoder(Encoding enc)
		{
			_enc = enc;
			_replacerDelegate = new MatchEvaluator(replacer);
		}

        public UriDecoder()
        {
            // Encoding name comes from application settings, "utf-8" by default.
            _enc = Encoding.GetEncoding(StringUtils.Properties.Settings.Default.alternativeEncoding);
            _replacerDelegate = new MatchEvaluator(replacer);
        }

		public string Decode(string encodedUri)
		{
			return rxEscapeSequence.Replace(encodedUri, _replacerDelegate);
		}

		/// <summary>
		/// Membuat formmen jadi uri, membersihkan protocol uri, menggunakan fulldecode
		/// </summary>
		public string FullDecode(string encodedUri)
		{
			if(string.IsNullOrEmpty(encodedUri))
            {
                return string.Empty;
            }

			string uri = encodedUri;

			if(uri.StartsWith(FILEPROTOCOL, System.StringComparison.InvariantCultureIgnoreCase))
			{
				if(uri[FILEPROTOCOL.Length] == '/')
				{ 
                    //local path, file:///C:/path/local, remove the protocol and the third slash
                    uri = uri.Remove(0, FILEPROTOCOL.Length + 1);
                }
				else
				{
                    //network path, file://server/share, keep the two leading slashes
                    uri = uri.Remove(0, FILEPROTOCOL.Length - 2);
				}

                // An archive entry written as "a.zip#entry" becomes "a.zip\entry"; the 5 skips the
                // length of ".zip#".
                int zpos = uri.IndexOf(".zip#",StringComparison.InvariantCultureIgnoreCase);
                if (zpos != -1)
                {
                    //change # after .zip to \\
                    uri = string.Format("{0}.zip\\{1}", uri.Substring(0, zpos), uri.Substring(zpos + 5));
                }

                // Slashes become backslashes before decoding, so an escaped slash (%2F) decodes to
                // a literal '/' rather than a separator.
                uri = uri.Replace('/', '\\');
			}

			return Decode(uri);
		}

		/// <summary>
		/// Each two-digit hex capture becomes one byte, e.g. "%C3%A9" gives bytes C3 A9, which are
		/// then decoded together by the configured encoding.
		/// </summary>
		private string replacer(Match m)
		{
			List<byte> buf = new List<byte>();
			foreach (Capture cap in m.Groups[2].Captures)
			{
				buf.Add(byte.Parse(cap.Value, NumberStyles.AllowHexSpecifier));
			}
			return _enc.GetString(buf.ToArray());
		}
	}
}
